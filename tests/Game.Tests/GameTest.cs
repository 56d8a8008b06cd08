// Shared test setup: each test gets its own data folder, a fresh engine stand-in and fresh game statics,
// and the scenes as the program registers them. The engine stand-in is one global state, so tests run one at a time.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly string DataDir;

    protected GameTest()
    {
        DataDir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataDir);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
        Environment.SetEnvironmentVariable("GAME_SERVER", null);
        Engine.Reset();
        ResetGameStatics();
        GameScenes.Register();
    }

    public virtual void Dispose()
    {
        Engine.Reset();
        try { Directory.Delete(DataDir, true); } catch (IOException) { }
    }

    /// <summary>Static fields of the game's classes (singletons, caches, flags) go back to their first values.</summary>
    protected static void ResetGameStatics()
    {
        var game = typeof(DataManager).Assembly;
        var types = game.GetTypes().Where(t => !t.IsGenericTypeDefinition).ToList();
        // closed generic bases such as LazySingleton<EventBus> hold instances too
        var closed = types.SelectMany(t => Bases(t)).Where(b => b.IsGenericType && b.Assembly == game).Distinct().ToList();
        foreach (var t in types.Concat(closed).Distinct())
        {
            // every field back to its default first: the initializer only sets the fields that have one (a lazy cache such as PlayerProgress.planeDatas has none)
            foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            if (t.TypeInitializer != null) RunTypeInitializer(t.TypeInitializer);
        }
    }

    /// <summary>Runs a static constructor again (ConstructorInfo.Invoke does not re-run one that already ran).</summary>
    static void RunTypeInitializer(ConstructorInfo cctor)
    {
        var dm = new DynamicMethod("cctor", null, Type.EmptyTypes, cctor.Module, true);
        var il = dm.GetILGenerator();
        il.Emit(OpCodes.Call, cctor);
        il.Emit(OpCodes.Ret);
        ((Action)dm.CreateDelegate(typeof(Action)))();
    }

    static System.Collections.Generic.IEnumerable<Type> Bases(Type t)
    {
        for (var b = t.BaseType; b != null; b = b.BaseType) yield return b;
    }
}
