/*
 * Reports a verified item under its correlation id, either through the general Report or at a
 * fixed level: Success, Warning, Info or Fail.
 */
using System.Threading.Tasks;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Locator;

namespace BELBEDOR.Core.Transport
{
	public interface IVerificationReporter
	{
		Task Report(string correlationId, VerifiedItem item);
		Task Success(string correlationId, VerifiedItem item);
		Task Warning(string correlationId, VerifiedItem item);
		Task Info(string correlationId, VerifiedItem item);
		Task Fail(string correlationId, VerifiedItem item);
	}
}
