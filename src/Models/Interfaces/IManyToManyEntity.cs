namespace Forking.Helpers.Models.Interfaces
{
    /// <summary>
    /// Дополняет IManyToManyKey ссылками на сущности, между которыми установлена связь. Используется, к примеру, для JoinType=.Left.
    /// </summary>
    /// <typeparam name="TMaster">Тип сущности, представляющей главную таблицу.</typeparam>
    /// <typeparam name="TMasterKey">Тип ключа (primary/foreign) в главной таблице.</typeparam>
    /// <typeparam name="TSlave">Тип сущности, представляющей вторую таблицу.</typeparam>
    /// <typeparam name="TSlaveKey">Тип ключа (primary/foreign) во второй таблице.</typeparam>
    public interface IManyToManyEntity<TMaster, TMasterKey, TSlave, TSlaveKey>
        : IManyToManyKey<TMasterKey, TSlaveKey>
    {
        /// <summary>
        /// Adds navigation objects on top of the key pair; they can be null, for example in left
        /// joins where only the ids are set.
        /// </summary>
        TMaster Master { get; set; }
        TSlave Slave { get; set; }
    }
}
