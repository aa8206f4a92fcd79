/*
 * Declares one asynchronous check that receives content share settings and returns settings as its
 * result.
 */
using SeldaNix.MediaClient.DTOs;
using System.Threading.Tasks;

namespace SeldaNix.MediaClient.Strategy.Interfaces
{
	public interface IContentShareRestartStrategy
	{
		Task<ContentShareSettings> RunRestartCheckAsync(ContentShareSettings contentShareSettings);
	}

}
