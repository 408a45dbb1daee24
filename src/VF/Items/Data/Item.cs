namespace ElleLia.VF.Items.Data
{
    /// <summary>
    /// An item a character can hold in a hand.
    /// </summary>
    public class Item
    {
        public string Name { get; }

        public Item(string p_name)
        {
            Name = p_name;
        }
    }
}
