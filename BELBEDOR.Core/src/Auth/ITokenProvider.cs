using System.Threading.Tasks;

namespace BELBEDOR.Core.Auth
{
	/// <summary>
	/// Запрашивает у внешнего сервера токе авторицации, и предоставляет заголовки с валидным токеном. 
	/// Объект Authorizations для него может быть получен из Configuration.
	/// </summary>
	public delegate Task<string> TokenProvider();
}
