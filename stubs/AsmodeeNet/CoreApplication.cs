// Stand-in for the Asmodee game-server SDK: the application singleton that holds the server manager.
// A host starts afresh with `CoreApplication.Instance = new CoreApplication();`.
using AsmodeeNet.Network.ScalableServer;

namespace AsmodeeNet.Foundation
{
	public class CoreApplication
	{
		public static CoreApplication Instance { get; set; } = new CoreApplication();

		public ScalableServerManager ScalableServerManager { get; } = new ScalableServerManager();
	}
}
