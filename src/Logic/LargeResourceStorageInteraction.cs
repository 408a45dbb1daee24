/*
 * Interaction between a carrier and a storage rack. It carries two flags: whether it deposits or
 * draws, and whether it moves every piece or only one. By default it deposits a single piece.
 */
using ElleLia.VF.Interaction.Logic;

namespace ElleLia.VF.LargeResources.Logic
{
    public class LargeResourceStorageInteraction : Interaction.Logic.Interaction
    {
        public bool DepositAll { get; set; } = false;
        public bool Deposit { get; set; } = true;

        public LargeResourceStorageInteraction(IInteractionObjectManager p_instigator, IInteractableObjectManager p_interactable) : base(p_instigator, p_interactable)
        {
        }
    }
}
