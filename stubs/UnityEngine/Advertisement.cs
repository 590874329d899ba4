// Stand-in for the engine's ads service: no ad network is reached. It is ready once initialised,
// and Show only counts the ads shown.
namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static bool isSupported = true;
		public static int shown;
		static bool initialized;
		public static void Initialize (string gameId, bool testMode) {
			initialized = true;
		}
		public static bool IsReady () {
			return initialized;
		}
		public static void Show () {
			shown++;
		}
	}
}
