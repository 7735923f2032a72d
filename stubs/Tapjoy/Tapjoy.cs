// Stand-in for the Tapjoy Unity plugin (namespace TapjoyUnity): no ad service, only the binding's install.
namespace TapjoyUnity
{
	public abstract class TapjoyRuntimeCallbacks
	{
		public abstract string GetFyberUserId();
	}
}

namespace TapjoyUnity.Internal
{
	public static class ApiBindingAndroid
	{
		public static bool Installed { get; private set; }

		public static void Install()
		{
			Installed = true;
		}
	}
}
