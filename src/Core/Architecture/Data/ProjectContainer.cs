namespace ElleLia.Core.Architecture.Data
{
    /// <summary>
    /// The managers that outlive scenes, the databases and the player's object.
    /// </summary>
    public class ProjectContainer : ElementContainer
    {
        public DatabasesContainer Databases { get; } = new DatabasesContainer();
        public IObjectContainer Player { get; set; }
    }
}
