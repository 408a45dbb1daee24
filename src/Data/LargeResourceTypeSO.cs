/*
 * Asset that defines one large resource type: a localized name, an icon, a weight, a non-negative
 * value, the animation set used while carrying it, a Wwise switch and a throw-hit event. Its
 * database element name comes from the asset name, with underscores turned into spaces and any
 * type suffix and trailing spaces removed. Its display name comes from the localized string, or
 * from the asset name when that string is empty.
 */
using UnityEngine;
using UnityEngine.Localization;
using ElleLia.Core.Architecture.Data;
using System;
using AK.Wwise;
using Sirenix.OdinInspector;
using ElleLia.Core.Animator.Data;

namespace ElleLia.VF.LargeResources.Data
{
    [CreateAssetMenu(menuName = "Definitions/Extraction/Large Resource Type",
                     fileName = "Large_Resource_Type")]
    public class LargeResourceTypeSO : DatabaseElementSO
    {
        // Inspector
        [SerializeField]
        private LocalizedString _name = null;
        [SerializeField]
        private Sprite _icon = null;

        [SerializeField]
        private float _weight = 1f;
        [SerializeField, Min(0)]
        private int _convencionalValue = 0;

        [SerializeField]
        private AnimationSetSO _animationSet = null;

        [SerializeField]
        private AK.Wwise.Switch _itemSwitch = null;
        [SerializeField]
        private AK.Wwise.Event _throwHitEvent = null;

        // Properties
        public override string ElementName => name.Replace("_", " ").Replace("Large Pickable Type", "").Replace("Large Resource Type", "").Replace("Resource Type", "").TrimEnd();
        public string Name
        {
            get
            {
                // An empty localized string falls back to the Unity asset name, so a type with no
                // localization entry still shows a readable label instead of a lookup result.
                if (_name.IsEmpty)
                {
                    return name;
                }

                return _name.GetLocalizedString();
            }
        }
        public LocalizedString LocalizedName => _name;
        public Sprite Icon => _icon;
        public float Weight => _weight;
        public int ConvencionalValue => _convencionalValue;
        public AnimationSetSO AnimationSet => _animationSet;
        public AK.Wwise.Switch ItemSwitch => _itemSwitch;
        public AK.Wwise.Event ThrowHitEvent => _throwHitEvent;
    }
}
