/*
 * One shop entry for the upgrade chosen by UpgradeID, which Start casts to UpgradableItems (0 to
 * 4). Update redraws it every frame from the save data: lock state, price or MAXED at level 15,
 * price colour by affordability, and the progress bar. Purchase upgrades and saves at once when
 * ShopSettings says the player can afford it.
 */
using Assets.Scripts.GameSettings;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.UI
{
    public class ShopMenuItemUI : MonoBehaviour
    {
        public Color WhiteTextColor, RedTextColor;
        public int UpgradeID;

        public GameObject ProgressBarMask;
        public GameObject PriceTextField;
        public GameObject DescriptionTextField;
        public GameObject ButtonOverlay;
        public GameObject LockedText;

        private UpgradableItems upgradeItem;

        public void Purchase()
        {
            if(ShopSettings.CanPlayerAfford(upgradeItem))
            {
                GameSaveManager saveManager = GameSaveManager.GetInstance();
                saveManager.UpgradeItem(upgradeItem);
                saveManager.Save();
            }
        }

        void Start()
        {
            this.upgradeItem = (UpgradableItems)UpgradeID;
            // Shows the unlock threshold in thousands, so 25000 reads as 25K.
            LockedText.GetComponent<Text>().text = "LOCKED \nUNTIL " + (ShopSettings.GetUpgradeUnlockThreshold(upgradeItem) / 1000).ToString() + "K";
        }

        void Update()
        {
            GameSaveManager saveManager = GameSaveManager.GetInstance();

            int progress = saveManager.GetUpgradeProgress(upgradeItem);

            bool isUnlocked = ShopSettings.IsUpgradeUnlocked(upgradeItem);
            // Locked items cannot be clicked and show the lock text.
            ButtonOverlay.GetComponent<Button>().interactable = isUnlocked;
            LockedText.SetActive(!isUnlocked);

            if (isUnlocked)
            {
                if(progress >= 15)
                {
                    PriceTextField.GetComponent<Text>().text = "MAXED";
                }
                else
                {
                    PriceTextField.GetComponent<Text>().text = ShopSettings.GetItemPrice(upgradeItem).ToString();
                }
                DescriptionTextField.GetComponent<Text>().text = ShopSettings.GetUpgradeDescription(upgradeItem);
            }
            else
            {
                PriceTextField.GetComponent<Text>().text = "Unavailable";
                DescriptionTextField.GetComponent<Text>().text = string.Empty;
            }
            // The colour follows affordability even when the item is locked or maxed.
            PriceTextField.GetComponent<Text>().color = ShopSettings.CanPlayerAfford(upgradeItem) ? WhiteTextColor : RedTextColor;

            // Level 15 is full: with 10 units per bar, level 5 puts the mask at -100 and level 15
            // puts it at 0.
            float ProgressMaskXOffset = (15 - progress) * ShopSettings.ProgressMaskXOffsetPerBar;
            ProgressBarMask.GetComponent<ProgressBarMask>().MoveMaskOnlyTo(-ProgressMaskXOffset);
        }
    }
}
