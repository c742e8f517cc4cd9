/*
 * Builds the generator's prefab list from three sprite lists before the base Start subscribes to
 * game start. For each sprite, it clones the base entity for that size under prefabParent and
 * keeps the clone inactive. It then sets the clone's texture, its Image sprite and a German
 * fallback name taken from the sprite name. LevelGeneration later chooses its types from these
 * clones.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Beldator.PlayIt
{
    public class BasketGeneratorEx : BasketGenerator
    {
        [SerializeField] protected Transform prefabParent;
        [SerializeField] protected BasketEntity basketPrefab512;
        [SerializeField] protected BasketEntity basketPrefab1024;
        [SerializeField] protected BasketEntity basketPrefab4096;
        [SerializeField] protected List<Sprite> pics512 = new List<Sprite>();
        [SerializeField] protected List<Sprite> pics1024 = new List<Sprite>();
        [SerializeField] protected List<Sprite> pics4096 = new List<Sprite>();

        protected override void Start()
        {
            this.InitializePrefabs();
            base.Start();
        }

        protected void InitializePrefabs()
        {
            InitializePrefabsOfSize(basketPrefab512, pics512);
            InitializePrefabsOfSize(basketPrefab1024, pics1024);
            InitializePrefabsOfSize(basketPrefab4096, pics4096);
        }

        private void InitializePrefabsOfSize(BasketEntity prefab, List<Sprite> pics)
        {
            // create prefabs as selectable entities
            foreach (var pic in pics)
            {
                var clone = Instantiate(prefab);
                // Clones stay inactive as templates; LevelGeneration activates the instances it
                // spawns from them.
                clone.gameObject.SetActive(false);
                clone.transform.SetParent(this.prefabParent, false);
                clone.uiTex = pic;
                var img = clone.GetComponent<Image>();
                img.sprite = pic;
                // set localizeable fallback text
                LocalizationText.Localization localization;
                localization = new LocalizationText.Localization();
                // For example, "aPPLE" becomes "Apple"; a sprite name must have at least one
                // character, because Substring(0, 1) is applied to it.
                localization.text = this.ConvertStringToFirstLetterUppercase(pic.name);
                // Added to the clone's existing localizations as the German entry.
                localization.type = LocalizationType.GER;
                clone.uiName.localizations.Add(localization);
                prefabs.Add(clone);
            }
        }

        private string ConvertStringToFirstLetterUppercase(string input)
        {
            return input.Substring(0, 1).ToUpper() + input.Substring(1).ToLower();
        }
    }
}
