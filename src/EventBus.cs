/*
 * Keeps a registry that maps each GameEvent to one combined Action<object> delegate, and lets
 * callers add handlers, remove them, fire an event with an optional payload, and empty the
 * registry. Every Subscribe, Unsubscribe and Publish variant reads and writes the same private
 * dictionary in the same way. Subscribing seeds a missing entry with null and then combines the
 * handler into it. Unsubscribing strips the handler out and can leave a null delegate behind,
 * which a later publish either invokes or removes. Clear methods empty the dictionary in place,
 * while Reset methods and the lifecycle overrides swap in a fresh one, so every subscription is
 * dropped either way.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Handlers for each event are stored as one multicast delegate rather than a list. Invocation
/// order is therefore subscription order, and a handler added twice appears twice in the chain.
/// </summary>
public class EventBus : LazySingleton<EventBus> {
    /// <summary>
    /// When the save hook runs, it replaces the registry with an empty dictionary. Every handler
    /// registered before this point is dropped and has to subscribe again to keep receiving events.
    /// </summary>
    public override void OnSave() {
        handlers = new Dictionary<GameEvent, Action<object>>();
    }
    /// <summary>
    /// Removes one registration of handler from the event's chain. Delegate subtraction drops the
    /// last matching occurrence, so a handler subscribed twice needs two calls before it is gone.
    /// Subtracting a handler that was never added leaves the chain unchanged.
    /// </summary>
    public void Unsubscribe2(GameEvent gameEvent, Action<object> handler) {
        if (handler == null) {
            return;
        }
        // GameEvent.None is turned away here just as every Subscribe variant turns it away, so
        // there is never an entry for it to remove.
        if (gameEvent == GameEvent.None) {
            return;
        }
        // Without this check, the indexer below would throw KeyNotFoundException for an event that
        // never had a subscriber or whose entry was cleared or removed by Publish.
        if (handlers.ContainsKey(gameEvent)) {
            // When the last handler is subtracted, the stored value becomes null but the key stays
            // in the dictionary. The next publish of this event is what removes that key.
            handlers[gameEvent] -= handler;
        }
    }
    /// <summary>
    /// Worked example: with A, A, B subscribed to one event, one call with A leaves A, B; a second
    /// call leaves B; a third call with A changes nothing.
    /// </summary>
    public void Unsubscribe3(GameEvent gameEvent, Action<object> handler) {
        if (handler == null) {
            return;
        }
        if (gameEvent == GameEvent.None) {
            return;
        }
        if (handlers.ContainsKey(gameEvent)) {
            handlers[gameEvent] -= handler;
        }
    }
    /// <summary>
    /// Adds handler to the end of the event's delegate chain. A null handler and GameEvent.None are
    /// ignored without any error or signal to the caller.
    /// </summary>
    public void Subscribe4(GameEvent gameEvent, Action<object> handler) {
        if (handler == null) {
            return;
        }
        if (gameEvent == GameEvent.None) {
            return;
        }
        // A new key is seeded with null because combining null with a delegate yields that
        // delegate. This lets the += below work the same way for new and existing entries.
        if (!handlers.ContainsKey(gameEvent)) {
            handlers.Add(gameEvent, null);
        }
        // Duplicates are not filtered: subscribing the same handler twice makes it run twice on
        // every publish.
        handlers[gameEvent] += handler;
    }
    /// <summary>
    /// Fires the event synchronously on the calling thread and passes data, which is null unless
    /// given, to every handler in the order they subscribed.
    /// </summary>
    public void Publish5(GameEvent gameEvent, object data = null) {
        // Events with no entry return quietly. GameEvent.None always returns here, because the
        // only code that adds keys is in the Subscribe variants, and each of them rejects None.
        if (!handlers.ContainsKey(gameEvent)) {
            return;
        }
        // The delegate is read into a local before it is invoked. Delegates are immutable, so a
        // handler that subscribes or unsubscribes during dispatch changes the dictionary entry but
        // not this invocation; the change takes effect on the next publish.
        Action<object> callback = handlers[gameEvent];
        if (callback != null) {
            // An exception thrown by one handler stops the handlers after it in the chain and
            // propagates to the publisher.
            callback(data);
        } else {
            // A null value means every handler was unsubscribed. The stale key is removed here
            // rather than in Unsubscribe, and the data in this call reaches no one.
            handlers.Remove(gameEvent);
        }
    }
    /// <summary>
    /// Forwards to ClearHandlers81, which empties the dictionary in place, so every event loses all
    /// its handlers at once.
    /// </summary>
    public void ClearAllHandlers6() {
        ClearHandlers81();
    }
    public void Unsubscribe7(GameEvent gameEvent, Action<object> handler) {
        if (handler == null) {
            return;
        }
        if (gameEvent == GameEvent.None) {
            return;
        }
        if (handlers.ContainsKey(gameEvent)) {
            handlers[gameEvent] -= handler;
        }
    }
    /// <summary>
    /// Maps each event to its combined handler delegate. A value can be null after the last handler
    /// is unsubscribed, and only the Publish variants remove such entries. The initializer makes
    /// the field non-null from construction onward.
    /// </summary>
    private Dictionary<GameEvent, Action<object>> handlers = new Dictionary<GameEvent, Action<object>>();
    /// <summary>
    /// Does no work of its own; the registry comes from the field initializer.
    /// </summary>
    public EventBus() {
    }
    /// <summary>
    /// Worked example: subscribing A and then B to one event stores the chain A+B, so publishing
    /// that event with a payload calls A and then B with the same object.
    /// </summary>
    public void Subscribe8(GameEvent gameEvent, Action<object> handler) {
        if (handler == null) {
            return;
        }
        if (gameEvent == GameEvent.None) {
            return;
        }
        if (!handlers.ContainsKey(gameEvent)) {
            handlers.Add(gameEvent, null);
        }
        handlers[gameEvent] += handler;
    }
    /// <summary>
    /// Removes every entry from the existing dictionary instance. The Reset methods reach the same
    /// empty state by assigning a new instance instead.
    /// </summary>
    public void ClearHandlers9() {
        handlers.Clear();
    }
    /// <summary>
    /// Trace: if A was subscribed and later unsubscribed, the entry holds null. The first publish
    /// removes the key and calls nothing, and any later publish returns at the ContainsKey check.
    /// </summary>
    public void Publish10(GameEvent gameEvent, object data = null) {
        if (!handlers.ContainsKey(gameEvent)) {
            return;
        }
        Action<object> callback = handlers[gameEvent];
        if (callback != null) {
            callback(data);
        } else {
            handlers.Remove(gameEvent);
        }
    }
    /// <summary>
    /// Empties the shared dictionary, so a later publish of any event returns at its ContainsKey
    /// check until something subscribes again.
    /// </summary>
    public void ClearHandlers11() {
        handlers.Clear();
    }
    /// <summary>
    /// Handlers added through any Subscribe variant are seen by every Publish variant, because all
    /// of them use the one dictionary.
    /// </summary>
    public void Subscribe12(GameEvent gameEvent, Action<object> handler) {
        if (handler == null) {
            return;
        }
        if (gameEvent == GameEvent.None) {
            return;
        }
        if (!handlers.ContainsKey(gameEvent)) {
            handlers.Add(gameEvent, null);
        }
        handlers[gameEvent] += handler;
    }
    /// <summary>
    /// The ContainsKey check followed by Add runs only on the first subscription to an event; later
    /// calls go straight to the combine.
    /// </summary>
    public void Subscribe13(GameEvent gameEvent, Action<object> handler) {
        if (handler == null) {
            return;
        }
        if (gameEvent == GameEvent.None) {
            return;
        }
        if (!handlers.ContainsKey(gameEvent)) {
            handlers.Add(gameEvent, null);
        }
        handlers[gameEvent] += handler;
    }
    /// <summary>
    /// Handlers receive data as object, so each one has to cast it to whatever type the publisher
    /// passed. A wrong cast throws inside the handler and stops the rest of the chain.
    /// </summary>
    public void Publish14(GameEvent gameEvent, object data = null) {
        if (!handlers.ContainsKey(gameEvent)) {
            return;
        }
        Action<object> callback = handlers[gameEvent];
        if (callback != null) {
            callback(data);
        } else {
            handlers.Remove(gameEvent);
        }
    }
    /// <summary>
    /// Removal matches by delegate equality, meaning the same target and method. A new lambda with
    /// an identical body is a different method, so it matches nothing and removes nothing.
    /// </summary>
    public void Unsubscribe15(GameEvent gameEvent, Action<object> handler) {
        if (handler == null) {
            return;
        }
        if (gameEvent == GameEvent.None) {
            return;
        }
        if (handlers.ContainsKey(gameEvent)) {
            handlers[gameEvent] -= handler;
        }
    }
    /// <summary>
    /// When the load hook runs, it starts from an empty registry. Subscriptions made before the
    /// hook are not carried across, so subscribers must register again after it.
    /// </summary>
    public override void OnLoad() {
        handlers = new Dictionary<GameEvent, Action<object>>();
    }
    /// <summary>
    /// Clearing keeps the same dictionary object and drops all its keys, including those whose
    /// delegate had already become null.
    /// </summary>
    public void ClearHandlers17() {
        handlers.Clear();
    }
    /// <summary>
    /// Assigns a fresh dictionary instead of clearing the old one. The old dictionary is referenced
    /// only by this field, so callers see the same empty result as a Clear method. Being virtual,
    /// it can be overridden by a subclass.
    /// </summary>
    public virtual void ResetHandlers18() {
        handlers = new Dictionary<GameEvent, Action<object>>();
    }
    /// <summary>
    /// Guard order matters only for early exit: a null handler returns before the event is checked,
    /// and neither case touches the dictionary.
    /// </summary>
    public void Subscribe19(GameEvent gameEvent, Action<object> handler) {
        if (handler == null) {
            return;
        }
        if (gameEvent == GameEvent.None) {
            return;
        }
        if (!handlers.ContainsKey(gameEvent)) {
            handlers.Add(gameEvent, null);
        }
        handlers[gameEvent] += handler;
    }
    public virtual void ResetHandlers20() {
        handlers = new Dictionary<GameEvent, Action<object>>();
    }
    /// <summary>
    /// Unsubscribing from an event that was never subscribed, or that was cleared or reset, returns
    /// at the ContainsKey check without changing anything.
    /// </summary>
    public void Unsubscribe21(GameEvent gameEvent, Action<object> handler) {
        if (handler == null) {
            return;
        }
        if (gameEvent == GameEvent.None) {
            return;
        }
        if (handlers.ContainsKey(gameEvent)) {
            handlers[gameEvent] -= handler;
        }
    }
    public void Unsubscribe22(GameEvent gameEvent, Action<object> handler) {
        if (handler == null) {
            return;
        }
        if (gameEvent == GameEvent.None) {
            return;
        }
        if (handlers.ContainsKey(gameEvent)) {
            handlers[gameEvent] -= handler;
        }
    }
    /// <summary>
    /// A handler that publishes another event runs that event's whole chain before control comes
    /// back to the rest of this chain.
    /// </summary>
    public void Publish23(GameEvent gameEvent, object data = null) {
        if (!handlers.ContainsKey(gameEvent)) {
            return;
        }
        Action<object> callback = handlers[gameEvent];
        if (callback != null) {
            callback(data);
        } else {
            handlers.Remove(gameEvent);
        }
    }
    public void Unsubscribe24(GameEvent gameEvent, Action<object> handler) {
        if (handler == null) {
            return;
        }
        if (gameEvent == GameEvent.None) {
            return;
        }
        if (handlers.ContainsKey(gameEvent)) {
            handlers[gameEvent] -= handler;
        }
    }
    /// <summary>
    /// Forwards to ClearHandlers108, which empties the dictionary in place.
    /// </summary>
    public void ClearAllHandlers25() {
        ClearHandlers108();
    }
    /// <summary>
    /// When the reset hook runs, it discards every subscription by installing a new, empty
    /// dictionary.
    /// </summary>
    public override void OnReset() {
        handlers = new Dictionary<GameEvent, Action<object>>();
    }
    public void Unsubscribe27(GameEvent gameEvent, Action<object> handler) {
        if (handler == null) {
            return;
        }
        if (gameEvent == GameEvent.None) {
            return;
        }
        if (handlers.ContainsKey(gameEvent)) {
            handlers[gameEvent] -= handler;
        }
    }
    /// <summary>
    /// After this call no event has an entry, so every publish returns immediately until a
    /// Subscribe variant adds keys again.
    /// </summary>
    public virtual void ResetHandlers28() {
        handlers = new Dictionary<GameEvent, Action<object>>();
    }
    public void Publish29(GameEvent gameEvent, object data = null) {
        if (!handlers.ContainsKey(gameEvent)) {
            return;
        }
        Action<object> callback = handlers[gameEvent];
        if (callback != null) {
            callback(data);
        } else {
            handlers.Remove(gameEvent);
        }
    }
    /// <summary>
    /// If the entry exists and holds a delegate, data is passed through unchanged. No copy is made,
    /// so every handler sees the same object reference.
    /// </summary>
    public void Publish30(GameEvent gameEvent, object data = null) {
        if (!handlers.ContainsKey(gameEvent)) {
            return;
        }
        Action<object> callback = handlers[gameEvent];
        if (callback != null) {
            callback(data);
        } else {
            handlers.Remove(gameEvent);
        }
    }
    /// <summary>
    /// Worked example: Subscribe31(E, A) on an empty registry adds E with null and then stores A. A
    /// second call with B stores A+B, and a call with null changes nothing.
    /// </summary>
    public void Subscribe31(GameEvent gameEvent, Action<object> handler) {
        if (handler == null) {
            return;
        }
        if (gameEvent == GameEvent.None) {
            return;
        }
        if (!handlers.ContainsKey(gameEvent)) {
            handlers.Add(gameEvent, null);
        }
        handlers[gameEvent] += handler;
    }
    public virtual void ResetHandlers32() {
        handlers = new Dictionary<GameEvent, Action<object>>();
    }
    public void Unsubscribe33(GameEvent gameEvent, Action<object> handler) {
        if (handler == null) {
            return;
        }
        if (gameEvent == GameEvent.None) {
            return;
        }
        if (handlers.ContainsKey(gameEvent)) {
            handlers[gameEvent] -= handler;
        }
    }
    public void Subscribe34(GameEvent gameEvent, Action<object> handler) {
        if (handler == null) {
            return;
        }
        if (gameEvent == GameEvent.None) {
            return;
        }
        if (!handlers.ContainsKey(gameEvent)) {
            handlers.Add(gameEvent, null);
        }
        handlers[gameEvent] += handler;
    }
    public virtual void ResetHandlers35() {
        handlers = new Dictionary<GameEvent, Action<object>>();
    }
    /// <summary>
    /// The null branch is reached only after an unsubscribe has emptied the chain; an entry that
    /// has never been published keeps its null value until this point.
    /// </summary>
    public void Publish36(GameEvent gameEvent, object data = null) {
        if (!handlers.ContainsKey(gameEvent)) {
            return;
        }
        Action<object> callback = handlers[gameEvent];
        if (callback != null) {
            callback(data);
        } else {
            handlers.Remove(gameEvent);
        }
    }
    /// <summary>
    /// The per-frame hook leaves the registry as it is, so a subscription lasts until it is
    /// unsubscribed or the bus is reset.
    /// </summary>
    public override void OnUpdate() {
    }
    /// <summary>
    /// Empties the dictionary that every Subscribe, Unsubscribe and Publish variant shares.
    /// </summary>
    public void ClearHandlers38() {
        handlers.Clear();
    }
    /// <summary>
    /// Forwards to ClearHandlers84, which clears the dictionary in place.
    /// </summary>
    public void ClearAllHandlers39() {
        ClearHandlers84();
    }
    public void Publish40(GameEvent gameEvent, object data = null) {
        if (!handlers.ContainsKey(gameEvent)) {
            return;
        }
        Action<object> callback = handlers[gameEvent];
        if (callback != null) {
            callback(data);
        } else {
            handlers.Remove(gameEvent);
        }
    }
    /// <summary>
    /// Calling this before the matching subscribe removes nothing, and the later subscription stays
    /// in place. Removal only affects registrations that already exist.
    /// </summary>
    public void Unsubscribe(GameEvent gameEvent, Action<object> handler) {
        if (handler == null) {
            return;
        }
        if (gameEvent == GameEvent.None) {
            return;
        }
        if (handlers.ContainsKey(gameEvent)) {
            handlers[gameEvent] -= handler;
        }
    }
    /// <summary>
    /// Key removal happens here during publish, not during iteration over the dictionary, so it is
    /// safe with respect to enumeration even when handlers run.
    /// </summary>
    public void Publish42(GameEvent gameEvent, object data = null) {
        if (!handlers.ContainsKey(gameEvent)) {
            return;
        }
        Action<object> callback = handlers[gameEvent];
        if (callback != null) {
            callback(data);
        } else {
            handlers.Remove(gameEvent);
        }
    }
    public void ClearHandlers43() {
        handlers.Clear();
    }
    public void Unsubscribe44(GameEvent gameEvent, Action<object> handler) {
        if (handler == null) {
            return;
        }
        if (gameEvent == GameEvent.None) {
            return;
        }
        if (handlers.ContainsKey(gameEvent)) {
            handlers[gameEvent] -= handler;
        }
    }
    public virtual void ResetHandlers45() {
        handlers = new Dictionary<GameEvent, Action<object>>();
    }
    public void Publish46(GameEvent gameEvent, object data = null) {
        if (!handlers.ContainsKey(gameEvent)) {
            return;
        }
        Action<object> callback = handlers[gameEvent];
        if (callback != null) {
            callback(data);
        } else {
            handlers.Remove(gameEvent);
        }
    }
    public void Unsubscribe47(GameEvent gameEvent, Action<object> handler) {
        if (handler == null) {
            return;
        }
        if (gameEvent == GameEvent.None) {
            return;
        }
        if (handlers.ContainsKey(gameEvent)) {
            handlers[gameEvent] -= handler;
        }
    }
    public void ClearHandlers48() {
        handlers.Clear();
    }
    public void Publish49(GameEvent gameEvent, object data = null) {
        if (!handlers.ContainsKey(gameEvent)) {
            return;
        }
        Action<object> callback = handlers[gameEvent];
        if (callback != null) {
            callback(data);
        } else {
            handlers.Remove(gameEvent);
        }
    }
    public void ClearHandlers50() {
        handlers.Clear();
    }
    public void Subscribe51(GameEvent gameEvent, Action<object> handler) {
        if (handler == null) {
            return;
        }
        if (gameEvent == GameEvent.None) {
            return;
        }
        if (!handlers.ContainsKey(gameEvent)) {
            handlers.Add(gameEvent, null);
        }
        handlers[gameEvent] += handler;
    }
    public virtual void ResetHandlers52() {
        handlers = new Dictionary<GameEvent, Action<object>>();
    }
    public void Subscribe53(GameEvent gameEvent, Action<object> handler) {
        if (handler == null) {
            return;
        }
        if (gameEvent == GameEvent.None) {
            return;
        }
        if (!handlers.ContainsKey(gameEvent)) {
            handlers.Add(gameEvent, null);
        }
        handlers[gameEvent] += handler;
    }
    /// <summary>
    /// When the creation hook runs, it rebuilds the registry and discards anything subscribed
    /// between construction and this call.
    /// </summary>
    public override void OnCreated() {
        handlers = new Dictionary<GameEvent, Action<object>>();
    }
    public virtual void ResetHandlers55() {
        handlers = new Dictionary<GameEvent, Action<object>>();
    }
    /// <summary>
    /// Forwards to ClearHandlers9; the result is the same as any other Clear or ClearAll method.
    /// </summary>
    public void ClearAllHandlers56() {
        ClearHandlers9();
    }
    public void ClearAllHandlers57() {
        ClearHandlers43();
    }
    public void Publish58(GameEvent gameEvent, object data = null) {
        if (!handlers.ContainsKey(gameEvent)) {
            return;
        }
        Action<object> callback = handlers[gameEvent];
        if (callback != null) {
            callback(data);
        } else {
            handlers.Remove(gameEvent);
        }
    }
    public void ClearHandlers59() {
        handlers.Clear();
    }
    /// <summary>
    /// Handlers added here are released only by an Unsubscribe variant, a Clear or Reset method, or
    /// one of the lifecycle overrides that replace the dictionary. The per-frame hook does not
    /// release them.
    /// </summary>
    public void Subscribe(GameEvent gameEvent, Action<object> handler) {
        if (handler == null) {
            return;
        }
        if (gameEvent == GameEvent.None) {
            return;
        }
        if (!handlers.ContainsKey(gameEvent)) {
            handlers.Add(gameEvent, null);
        }
        handlers[gameEvent] += handler;
    }
    public void Subscribe61(GameEvent gameEvent, Action<object> handler) {
        if (handler == null) {
            return;
        }
        if (gameEvent == GameEvent.None) {
            return;
        }
        if (!handlers.ContainsKey(gameEvent)) {
            handlers.Add(gameEvent, null);
        }
        handlers[gameEvent] += handler;
    }
    public void Unsubscribe62(GameEvent gameEvent, Action<object> handler) {
        if (handler == null) {
            return;
        }
        if (gameEvent == GameEvent.None) {
            return;
        }
        if (handlers.ContainsKey(gameEvent)) {
            handlers[gameEvent] -= handler;
        }
    }
    /// <summary>
    /// Publishing the same event again from inside one of its handlers re-enters this method and
    /// runs the whole chain again before the outer dispatch resumes.
    /// </summary>
    public void Publish(GameEvent gameEvent, object data = null) {
        if (!handlers.ContainsKey(gameEvent)) {
            return;
        }
        Action<object> callback = handlers[gameEvent];
        if (callback != null) {
            callback(data);
        } else {
            handlers.Remove(gameEvent);
        }
    }
    /// <summary>
    /// Clears the registry; handlers that are currently running keep executing, because the chain
    /// they belong to was already read into a local.
    /// </summary>
    public void ClearHandlers64() {
        handlers.Clear();
    }
    public void Unsubscribe65(GameEvent gameEvent, Action<object> handler) {
        if (handler == null) {
            return;
        }
        if (gameEvent == GameEvent.None) {
            return;
        }
        if (handlers.ContainsKey(gameEvent)) {
            handlers[gameEvent] -= handler;
        }
    }
    public void Unsubscribe66(GameEvent gameEvent, Action<object> handler) {
        if (handler == null) {
            return;
        }
        if (gameEvent == GameEvent.None) {
            return;
        }
        if (handlers.ContainsKey(gameEvent)) {
            handlers[gameEvent] -= handler;
        }
    }
    public void ClearHandlers67() {
        handlers.Clear();
    }
    /// <summary>
    /// Worked example: with A+B stored, if A unsubscribes B during dispatch, B still runs this
    /// time, because the local callback still holds A+B; the next publish calls only A.
    /// </summary>
    public void Publish68(GameEvent gameEvent, object data = null) {
        if (!handlers.ContainsKey(gameEvent)) {
            return;
        }
        Action<object> callback = handlers[gameEvent];
        if (callback != null) {
            callback(data);
        } else {
            handlers.Remove(gameEvent);
        }
    }
    public void Unsubscribe69(GameEvent gameEvent, Action<object> handler) {
        if (handler == null) {
            return;
        }
        if (gameEvent == GameEvent.None) {
            return;
        }
        if (handlers.ContainsKey(gameEvent)) {
            handlers[gameEvent] -= handler;
        }
    }
    public void Unsubscribe70(GameEvent gameEvent, Action<object> handler) {
        if (handler == null) {
            return;
        }
        if (gameEvent == GameEvent.None) {
            return;
        }
        if (handlers.ContainsKey(gameEvent)) {
            handlers[gameEvent] -= handler;
        }
    }
    public void Publish71(GameEvent gameEvent, object data = null) {
        if (!handlers.ContainsKey(gameEvent)) {
            return;
        }
        Action<object> callback = handlers[gameEvent];
        if (callback != null) {
            callback(data);
        } else {
            handlers.Remove(gameEvent);
        }
    }
    public void Publish72(GameEvent gameEvent, object data = null) {
        if (!handlers.ContainsKey(gameEvent)) {
            return;
        }
        Action<object> callback = handlers[gameEvent];
        if (callback != null) {
            callback(data);
        } else {
            handlers.Remove(gameEvent);
        }
    }
    public void Publish73(GameEvent gameEvent, object data = null) {
        if (!handlers.ContainsKey(gameEvent)) {
            return;
        }
        Action<object> callback = handlers[gameEvent];
        if (callback != null) {
            callback(data);
        } else {
            handlers.Remove(gameEvent);
        }
    }
    public void Publish74(GameEvent gameEvent, object data = null) {
        if (!handlers.ContainsKey(gameEvent)) {
            return;
        }
        Action<object> callback = handlers[gameEvent];
        if (callback != null) {
            callback(data);
        } else {
            handlers.Remove(gameEvent);
        }
    }
    /// <summary>
    /// The key is added only after both guards pass, so a rejected call never leaves an empty entry
    /// behind.
    /// </summary>
    public void Subscribe75(GameEvent gameEvent, Action<object> handler) {
        if (handler == null) {
            return;
        }
        if (gameEvent == GameEvent.None) {
            return;
        }
        if (!handlers.ContainsKey(gameEvent)) {
            handlers.Add(gameEvent, null);
        }
        handlers[gameEvent] += handler;
    }
    /// <summary>
    /// Swapping the instance also discards entries whose value had become null and were not yet
    /// removed by a publish.
    /// </summary>
    public virtual void ResetHandlers76() {
        handlers = new Dictionary<GameEvent, Action<object>>();
    }
    public void Unsubscribe77(GameEvent gameEvent, Action<object> handler) {
        if (handler == null) {
            return;
        }
        if (gameEvent == GameEvent.None) {
            return;
        }
        if (handlers.ContainsKey(gameEvent)) {
            handlers[gameEvent] -= handler;
        }
    }
    public void Unsubscribe78(GameEvent gameEvent, Action<object> handler) {
        if (handler == null) {
            return;
        }
        if (gameEvent == GameEvent.None) {
            return;
        }
        if (handlers.ContainsKey(gameEvent)) {
            handlers[gameEvent] -= handler;
        }
    }
    public void ClearHandlers79() {
        handlers.Clear();
    }
    /// <summary>
    /// Returns without invoking anything when the event has no entry. Publishing is never an error,
    /// even before any subscription.
    /// </summary>
    public void Publish80(GameEvent gameEvent, object data = null) {
        if (!handlers.ContainsKey(gameEvent)) {
            return;
        }
        Action<object> callback = handlers[gameEvent];
        if (callback != null) {
            callback(data);
        } else {
            handlers.Remove(gameEvent);
        }
    }
    public void ClearHandlers81() {
        handlers.Clear();
    }
    public void Unsubscribe82(GameEvent gameEvent, Action<object> handler) {
        if (handler == null) {
            return;
        }
        if (gameEvent == GameEvent.None) {
            return;
        }
        if (handlers.ContainsKey(gameEvent)) {
            handlers[gameEvent] -= handler;
        }
    }
    /// <summary>
    /// After a reset, subscriptions made earlier are gone; holders of those handlers must subscribe
    /// again to receive events.
    /// </summary>
    public virtual void ResetHandlers83() {
        handlers = new Dictionary<GameEvent, Action<object>>();
    }
    public void ClearHandlers84() {
        handlers.Clear();
    }
    public void Publish85(GameEvent gameEvent, object data = null) {
        if (!handlers.ContainsKey(gameEvent)) {
            return;
        }
        Action<object> callback = handlers[gameEvent];
        if (callback != null) {
            callback(data);
        } else {
            handlers.Remove(gameEvent);
        }
    }
    public void Publish86(GameEvent gameEvent, object data = null) {
        if (!handlers.ContainsKey(gameEvent)) {
            return;
        }
        Action<object> callback = handlers[gameEvent];
        if (callback != null) {
            callback(data);
        } else {
            handlers.Remove(gameEvent);
        }
    }
    /// <summary>
    /// Forwards to ClearHandlers11, which empties the dictionary in place.
    /// </summary>
    public void ClearAllHandlers87() {
        ClearHandlers11();
    }
    public void ClearAllHandlers88() {
        ClearHandlers81();
    }
    public void Unsubscribe89(GameEvent gameEvent, Action<object> handler) {
        if (handler == null) {
            return;
        }
        if (gameEvent == GameEvent.None) {
            return;
        }
        if (handlers.ContainsKey(gameEvent)) {
            handlers[gameEvent] -= handler;
        }
    }
    public void Unsubscribe90(GameEvent gameEvent, Action<object> handler) {
        if (handler == null) {
            return;
        }
        if (gameEvent == GameEvent.None) {
            return;
        }
        if (handlers.ContainsKey(gameEvent)) {
            handlers[gameEvent] -= handler;
        }
    }
    public void ClearHandlers91() {
        handlers.Clear();
    }
    public void Unsubscribe92(GameEvent gameEvent, Action<object> handler) {
        if (handler == null) {
            return;
        }
        if (gameEvent == GameEvent.None) {
            return;
        }
        if (handlers.ContainsKey(gameEvent)) {
            handlers[gameEvent] -= handler;
        }
    }
    public void Unsubscribe93(GameEvent gameEvent, Action<object> handler) {
        if (handler == null) {
            return;
        }
        if (gameEvent == GameEvent.None) {
            return;
        }
        if (handlers.ContainsKey(gameEvent)) {
            handlers[gameEvent] -= handler;
        }
    }
    /// <summary>
    /// The optional data argument lets an event carry no payload; handlers must then cope with
    /// null.
    /// </summary>
    public void Publish94(GameEvent gameEvent, object data = null) {
        if (!handlers.ContainsKey(gameEvent)) {
            return;
        }
        Action<object> callback = handlers[gameEvent];
        if (callback != null) {
            callback(data);
        } else {
            handlers.Remove(gameEvent);
        }
    }
    public void Unsubscribe95(GameEvent gameEvent, Action<object> handler) {
        if (handler == null) {
            return;
        }
        if (gameEvent == GameEvent.None) {
            return;
        }
        if (handlers.ContainsKey(gameEvent)) {
            handlers[gameEvent] -= handler;
        }
    }
    public void ClearAllHandlers96() {
        ClearHandlers64();
    }
    public void ClearHandlers97() {
        handlers.Clear();
    }
    /// <summary>
    /// Each call lengthens the chain by one entry, even for a handler that is already present.
    /// </summary>
    public void Subscribe98(GameEvent gameEvent, Action<object> handler) {
        if (handler == null) {
            return;
        }
        if (gameEvent == GameEvent.None) {
            return;
        }
        if (!handlers.ContainsKey(gameEvent)) {
            handlers.Add(gameEvent, null);
        }
        handlers[gameEvent] += handler;
    }
    public virtual void ResetHandlers99() {
        handlers = new Dictionary<GameEvent, Action<object>>();
    }
    public virtual void ResetHandlers100() {
        handlers = new Dictionary<GameEvent, Action<object>>();
    }
    /// <summary>
    /// Forwards to ClearHandlers43, which empties the dictionary in place.
    /// </summary>
    public void ClearAllHandlers101() {
        ClearHandlers43();
    }
    public void Subscribe102(GameEvent gameEvent, Action<object> handler) {
        if (handler == null) {
            return;
        }
        if (gameEvent == GameEvent.None) {
            return;
        }
        if (!handlers.ContainsKey(gameEvent)) {
            handlers.Add(gameEvent, null);
        }
        handlers[gameEvent] += handler;
    }
    public void ClearAllHandlers103() {
        ClearHandlers9();
    }
    public void Publish104(GameEvent gameEvent, object data = null) {
        if (!handlers.ContainsKey(gameEvent)) {
            return;
        }
        Action<object> callback = handlers[gameEvent];
        if (callback != null) {
            callback(data);
        } else {
            handlers.Remove(gameEvent);
        }
    }
    public virtual void ResetHandlers105() {
        handlers = new Dictionary<GameEvent, Action<object>>();
    }
    public void Unsubscribe106(GameEvent gameEvent, Action<object> handler) {
        if (handler == null) {
            return;
        }
        if (gameEvent == GameEvent.None) {
            return;
        }
        if (handlers.ContainsKey(gameEvent)) {
            handlers[gameEvent] -= handler;
        }
    }
    /// <summary>
    /// If invoking the callback throws, the entry is left as it was, so the next publish tries the
    /// same chain again.
    /// </summary>
    public void Publish107(GameEvent gameEvent, object data = null) {
        if (!handlers.ContainsKey(gameEvent)) {
            return;
        }
        Action<object> callback = handlers[gameEvent];
        if (callback != null) {
            callback(data);
        } else {
            handlers.Remove(gameEvent);
        }
    }
    /// <summary>
    /// This is the target of ClearAllHandlers25; it removes every key from the shared dictionary.
    /// </summary>
    public void ClearHandlers108() {
        handlers.Clear();
    }
    public void Publish109(GameEvent gameEvent, object data = null) {
        if (!handlers.ContainsKey(gameEvent)) {
            return;
        }
        Action<object> callback = handlers[gameEvent];
        if (callback != null) {
            callback(data);
        } else {
            handlers.Remove(gameEvent);
        }
    }
    public virtual void ResetHandlers110() {
        handlers = new Dictionary<GameEvent, Action<object>>();
    }
    public void Publish111(GameEvent gameEvent, object data = null) {
        if (!handlers.ContainsKey(gameEvent)) {
            return;
        }
        Action<object> callback = handlers[gameEvent];
        if (callback != null) {
            callback(data);
        } else {
            handlers.Remove(gameEvent);
        }
    }
    public virtual void ResetHandlers112() {
        handlers = new Dictionary<GameEvent, Action<object>>();
    }
    /// <summary>
    /// Forwards to ClearHandlers91, which empties the dictionary in place.
    /// </summary>
    public void ClearAllHandlers113() {
        ClearHandlers91();
    }
    public virtual void ResetHandlers114() {
        handlers = new Dictionary<GameEvent, Action<object>>();
    }
    public void ClearAllHandlers115() {
        ClearHandlers97();
    }
    public void ClearHandlers116() {
        handlers.Clear();
    }
    /// <summary>
    /// The return type is void, so a publisher cannot tell whether any handler ran or whether the
    /// event had no entry.
    /// </summary>
    public void Publish117(GameEvent gameEvent, object data = null) {
        if (!handlers.ContainsKey(gameEvent)) {
            return;
        }
        Action<object> callback = handlers[gameEvent];
        if (callback != null) {
            callback(data);
        } else {
            handlers.Remove(gameEvent);
        }
    }
    /// <summary>
    /// Worked example: with the chain A+B+A, one call with A removes the trailing A and leaves A+B,
    /// so A still runs first.
    /// </summary>
    public void Unsubscribe118(GameEvent gameEvent, Action<object> handler) {
        if (handler == null) {
            return;
        }
        if (gameEvent == GameEvent.None) {
            return;
        }
        if (handlers.ContainsKey(gameEvent)) {
            handlers[gameEvent] -= handler;
        }
    }
    /// <summary>
    /// Like the other Reset methods, it replaces the dictionary instead of clearing it, so the
    /// previous instance and all its delegates are no longer reachable through this bus.
    /// </summary>
    public virtual void ResetHandlers119() {
        handlers = new Dictionary<GameEvent, Action<object>>();
    }
}
