/*
 * Mirrors a relation as settable fields so it can be edited and rebuilt. The copying constructor
 * takes each value from the relation. The empty constructor starts with a blank name, a new
 * address, an empty link locator and NOOP.
 */
using BELBEDOR.Core.Locator;

namespace BELBEDOR.Core.Dto.Builders
{
    public class RelationBuilder
    {
        public string Name { get; set; }
        public Address Address { get; set; }
        public LinkLocator LinkLocator { get; set; }
        public Action Action { get; set; }

        public RelationBuilder(Relation relation)
        {
            Name = relation.Name;
            Address = relation.TargetAddress;
            LinkLocator = relation.LinkLocator;
            Action = relation.Action;
        }

        public RelationBuilder()
        {
            Name = "";
            Address = new Address();
            LinkLocator = LinkLocator.Empty;
            Action = Action.NOOP;
        }

        /// <summary>
        /// Each call creates a new relation from the current fields. The action is kept exactly as
        /// set, since relations have nothing beneath them to cascade from.
        /// </summary>
        public Relation Build()
        {
            return new Relation
            {
                Name = Name,
                TargetAddress = Address,
                LinkLocator = LinkLocator,
                Action = Action
            };
        }

        public RelationBuilder WithName(string name)
        {
            Name = name;
            return this;
        }
    }

    internal static class RelationExtensions
    {
        public static RelationBuilder AsBuilder(this Relation relation)
        {
            return new RelationBuilder(relation);
        }
    }
}
