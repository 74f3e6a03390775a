/*
 * Supplies fixed screen metrics to ad code through IAdUtilityBridge when not on Android. Instance
 * is picked once, at static initialisation, by createInstance.
 */
using UnityEngine;

namespace AudienceNetwork.Utility
{
	internal class AdUtilityBridge : IAdUtilityBridge
	{
		public static readonly IAdUtilityBridge Instance = AdUtilityBridge.createInstance();
		internal AdUtilityBridge()
		{
		}

		private static IAdUtilityBridge createInstance()
		{
			// Only Android gets the Android bridge; every other platform uses the fixed values below.
			if (Application.platform == RuntimePlatform.Android)
			{
				return new AdUtilityBridgeAndroid();
			}
			return new AdUtilityBridge();
		}

		/// <summary>
		/// Fixed values: width and height are half of the device width and height, 2208 to 1104 and
		/// 1242 to 621.
		/// </summary>
		public virtual double deviceWidth()
		{
			return 2208.0;
		}

		public virtual double deviceHeight()
		{
			return 1242.0;
		}

		public virtual double width()
		{
			return 1104.0;
		}

		public virtual double height()
		{
			return 621.0;
		}

		/// <summary>
		/// Returns 2.0 whatever the argument is.
		/// </summary>
		public virtual double convert(double deviceSize)
		{
			return 2.0;
		}

		public virtual void prepare()
		{
		}
	}
}
