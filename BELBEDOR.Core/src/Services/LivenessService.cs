using System.Threading.Tasks;

namespace BELBEDOR.Core.Services {
    /// <summary>
    /// The result may be false, or the call may throw; callers have to handle both.
    /// </summary>
    public interface LivenessService
    {
        /// <summary>
        /// Проверяет доступность элемента
        /// </summary>
        /// <returns>
        /// Завершает выполнение моментально, если элемент доступен; бросает исключение, или завершает работу, если элемент недоступен.
        /// </returns>
        /// <exception cref="">
        /// Возможные варианты:
        /// 1. Отсутствует HTTP-ответ
        /// 2. Сервер отправил неверный HTTP-ответ
        /// 3. Сервер не сообщает, что он жив
        /// </exception>
        Task<bool> isLive();
    }
}
