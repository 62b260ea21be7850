// Stand-in for Volo.Abp.Domain.Entities (package Volo.Abp.Ddd.Domain, ABP framework): only the entity
// interfaces the QualeRex data model implements. Not the real library.
namespace Volo.Abp.Domain.Entities
{
    /// <summary>
    /// An entity: it names the values of its key.
    /// </summary>
    public interface IEntity
    {
        /// <summary>The values of the entity's key, in key order.</summary>
        object[] GetKeys();
    }

    /// <summary>
    /// An entity with a single key of type TKey.
    /// </summary>
    public interface IEntity<TKey> : IEntity
    {
        /// <summary>The entity's key.</summary>
        TKey Id { get; }
    }
}
