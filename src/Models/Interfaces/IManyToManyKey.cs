namespace Forking.Helpers.Models.Interfaces
{
    /// <summary>
    /// Описывает структуру сущности, которая описывает связь ManyToMany, брид, битвин и прочее.
    /// </summary>
    /// <typeparam name="TMasterKey">Тип ключа (primary/foreign) в главной таблице.</typeparam>
    /// <typeparam name="TSlaveKey">Тип ключа (primary/foreign) во второй таблице.</typeparam>
    public interface IManyToManyKey<TMasterKey, TSlaveKey>
    {
        /// <summary>
        /// Holds the two key values of the link; together they identify one relation.
        /// </summary>
        TMasterKey MasterId { get; set; }
        TSlaveKey SlaveId { get; set; }
    }
}
