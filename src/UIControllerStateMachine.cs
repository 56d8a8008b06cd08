using UnityEngine;
using System.Collections.Generic;

public class UIControllerStateMachine : StateMachineBehaviour {
  Dictionary<int, float> normalizedTimes = new Dictionary<int, float>();

  // OnStateEnter is called before OnStateEnter is called on any state inside this state machine
  override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
    // Reset on entry so a replayed state can fire again.
    normalizedTimes[stateInfo.fullPathHash] = 0f;
  }

  // OnStateUpdate is called before OnStateUpdate is called on any state inside this state machine
  override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
    // Fires once per play, on the update where normalized time first crosses 1; the stored value
    // from the prior update stops repeats while it stays past 1. Looping states reach 2, 3 and so
    // on, so they fire only once per entry.
    if (normalizedTimes[stateInfo.fullPathHash] < 1f && stateInfo.normalizedTime >= 1f)
    {
      if (stateInfo.IsName("Show"))
      {
        animator.SendMessage("StartShowCoroutine");
      }
      else if (stateInfo.IsName("Hide"))
      {
        animator.SendMessage("StartHideCoroutine");
      }
    }

    normalizedTimes[stateInfo.fullPathHash] = stateInfo.normalizedTime;
  }
}
