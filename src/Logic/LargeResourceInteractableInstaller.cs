/*
 * Builds the LargeResourceInteractableManager for a large resource object and passes only its
 * harder collisions on to it, which then plays the type's hit sound.
 */
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.LargeResources.Data;
using UnityEngine;



namespace ElleLia.VF.LargeResources.Logic
{
    [RequireComponent(typeof(ObjectInstaller), typeof(Rigidbody))]
    public class LargeResourceInteractableInstaller : ObjectContainerInstaller
    {
        [SerializeField] private LargeResourceTypeSO _type;
        [SerializeField, Min(0.0f)] private float _hitForceThreshold = 0.5f;
        
        private LargeResourceInteractableManager _manager;

        
        
        public override void Install()
        {
            _manager = new LargeResourceInteractableManager(this.Container, _type);
        }

        /// <summary>
        /// The threshold is compared with the squared impulse. An impulse of length 0.8 gives 0.64
        /// and passes the default 0.5, while 0.6 gives 0.36 and is ignored.
        /// </summary>
        private void OnCollisionEnter(Collision p_collision)
        {
            if (p_collision.impulse.sqrMagnitude >= _hitForceThreshold)
            {
                _manager.OnCollisionEnter(p_collision);
            }
        }
    }
}
