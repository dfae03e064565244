namespace Forking.Helpers.Models.Interfaces
{
    /// <summary>
    /// Все понимают, что у сущности есть ключ, вот он.
    /// </summary>
    /// <typeparam name="T">Тип этого ключа.</typeparam>
    public interface IIdentifiableEntity<T>
    {
        /// <summary>
        /// The key type is left to the implementer, and nothing constrains it.
        /// </summary>
        T Id { get; set; }
    }
}
