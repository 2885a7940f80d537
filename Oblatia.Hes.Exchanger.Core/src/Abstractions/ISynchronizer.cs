namespace Oblatia.Hes.Exchanger.Core.Abstractions
{
    /// <summary>
    /// Lock over a named resource. The Guid from a successful TryEnter identifies the holder and is
    /// what Update and Free expect. On failure the Guid is null, so there is nothing to pass to
    /// Free.
    /// </summary>
    public interface ISynchronizer
    {
        /// <summary>
        /// Попытка получения ресурса, указанного в файле. Если файл отсутствует, он будет создан.
        /// </summary>
        /// <param name="resource">Имя ресурса</param>
        /// <param name="timeout">таймаут ожидания захвата ресурса</param>
        /// <param name="cancellationToken">токен отмены захвата ресурса</param>
        /// <returns><c>(true,Guid)</c> в случае успешного захвата ресурса  <c>(false,null)</c> в случае неудачи</returns>
        public Task<(bool, Guid?)> TryEnter(string resource, TimeSpan timeout,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// Освобождение ресурса, указанного в файле. Если файл отсутствует нечего не происходит. 
        /// После освобождения ресурса запись в файле очищается.
        /// </summary>
        /// <param name="resource">Имя ресурса</param>
        /// <param name="value">Значение, полученное при захвате ресурса
        /// (Возвращается методом <see cref="TryEnter(string,TimeSpan,CancellationToken)"/>)</param>
        /// <returns></returns>
        public Task Free(string resource, Guid value);

        /// <summary>
        /// Обновление информации о захвате ресурса
        /// </summary>
        /// <param name="resource">Имя ресурса</param>
        /// <param name="value">Значение, полученное при захвате ресурса 
        /// (Возвращается методом <see cref="TryEnter(string,TimeSpan,CancellationToken)"/>)</param>
        /// <returns><c>true</c> Успешно, <c>false</c> Нет необходимости в обновлении</returns>
        public Task<bool> Update(string resource, Guid value);
    }
}
