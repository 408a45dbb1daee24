/*
 * Interaction subclass for large resources that adds no behavior and only hands instigator and
 * interactable to the base.
 */
using ElleLia.VF.Interaction.Logic;



namespace ElleLia.VF.LargeResources.Logic
{
    public class LargeResourceInteraction : Interaction.Logic.Interaction
    {
        public LargeResourceInteraction(IInteractionObjectManager p_instigator, IInteractableObjectManager p_interactable) : base(p_instigator, p_interactable)
        {
        }
    }
}
