/*
 * Shows the player's gold, diamond and energy in a top bar, and refills energy over time while the
 * panel is enabled. Awake draws the money values once and subscribes the display methods to
 * currency-change events; OnDestroy removes those same three subscriptions. OnEnable starts a
 * coroutine that refreshes the energy text, adds whole refill intervals that have passed since the
 * last energy time, and stops once energy reaches the maximum; OnDisable stops it early.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TopPanel : MonoBehaviour
{
   public MyButton goldButton;
   public MyButton diamondButton;
   public Text energyText;
   public Text energyInfoText;

   private Coroutine refillRoutine;

   public void DisplayEnergy(object eventData = null)
   {
      if (StageValidator.IsNull(this.energyText) || StageValidator.IsNull(this.energyInfoText))
      {
         return;
      }

      double nowSeconds = Singleton<NetworkSync>.Instance.currentTime;
      double elapsedSeconds = StageValidator.SecondsBetween(nowSeconds, PlayerProgress.LastEnergyTime);
      this.energyText.text = StageValidator.ToWholeNumberString(PlayerProgress.GetCurrency(CurrencyType.Energy)) + "/" + SingletonScriptableObject<DataManager>.Instance.maxEnergy;
      if (PlayerProgress.GetCurrency(CurrencyType.Energy) >= SingletonScriptableObject<DataManager>.Instance.maxEnergy)
      {
         this.energyInfoText.text = string.Empty;
      }
      else
      {
         // The countdown is the refill interval minus the time already elapsed; with a 300-second
         // interval and 120 seconds elapsed, it shows 180 seconds.
         this.energyInfoText.text = StageValidator.ToMinuteSecondString(SingletonScriptableObject<DataManager>.Instance.energyDeltaSec - elapsedSeconds);
      }
   }

   private void Awake()
   {
      // Money is drawn here so it shows before any change event fires; energy is first drawn by
      // the coroutine when the panel is enabled.
      this.DisplayMoney(null);
      LazySingleton<EventBus>.Instance.Subscribe(GameEvent.OnPlayerGoldChanged, this.DisplayMoney);
      LazySingleton<EventBus>.Instance.Subscribe(GameEvent.OnPlayerDiamondChanged, this.DisplayMoney);
      LazySingleton<EventBus>.Instance.Subscribe(GameEvent.OnPlayerEnergyChanged, this.DisplayEnergy);
   }

   private IEnumerator RefillEnergy()
   {
      double nowSeconds;
      double elapsedSeconds;
      while (true)
      {
         this.DisplayEnergy(null);
         nowSeconds = Singleton<NetworkSync>.Instance.currentTime;
         elapsedSeconds = StageValidator.SecondsBetween(nowSeconds, PlayerProgress.LastEnergyTime);
         if (elapsedSeconds >= SingletonScriptableObject<DataManager>.Instance.energyDeltaSec)
         {
            // The room is clamped at zero, so energy already above the maximum never produces a
            // negative grant.
            int room = Mathf.Max(0, SingletonScriptableObject<DataManager>.Instance.maxEnergy - PlayerProgress.GetCurrency(CurrencyType.Energy));
            // Grants one unit per full interval elapsed, capped by the room: 700 seconds at 300
            // per unit gives 2, or 1 if only one slot is free. This branch does not yield, so the
            // loop checks again at once.
            PlayerProgress.AddCurrency(CurrencyType.Energy, Mathf.Min(room, Convert.ToInt32(Math.Floor(elapsedSeconds / SingletonScriptableObject<DataManager>.Instance.energyDeltaSec))), 1);
         }
         else
         {
            yield return new WaitForSecondsRealtime(1f);
         }

         // At or above the maximum, the loop refreshes the display one last time and ends.
         // Refilling restarts only when the panel is enabled again.
         if (PlayerProgress.GetCurrency(CurrencyType.Energy) < SingletonScriptableObject<DataManager>.Instance.maxEnergy)
         {
            continue;
         }

         this.DisplayEnergy(null);
         break;
      }
   }

   private void OnDisable()
   {
      if (this.refillRoutine != null)
      {
         this.StopCoroutine(this.refillRoutine);
         this.refillRoutine = null;
      }
   }

   public void DisplayMoney(object eventData = null)
   {
      if (StageValidator.IsNull(this.goldButton) || StageValidator.IsNull(this.diamondButton))
      {
         return;
      }

      this.goldButton.mainText.text = StageValidator.ToAbbreviatedString(PlayerProgress.GetCurrency(CurrencyType.Gold));
      this.diamondButton.mainText.text = StageValidator.ToAbbreviatedString(PlayerProgress.GetCurrency(CurrencyType.Diamond));
   }

   private void OnDestroy()
   {
      LazySingleton<EventBus>.Instance.Unsubscribe(GameEvent.OnPlayerGoldChanged, this.DisplayMoney);
      LazySingleton<EventBus>.Instance.Unsubscribe(GameEvent.OnPlayerDiamondChanged, this.DisplayMoney);
      LazySingleton<EventBus>.Instance.Unsubscribe(GameEvent.OnPlayerEnergyChanged, this.DisplayEnergy);
   }

   private void OnEnable()
   {
      this.refillRoutine = this.StartCoroutine(this.RefillEnergy());
   }
}
