/*
 * Plain holder of an ad format with three text and three integer fields; format values are
 * distinct powers of two.
 */
using UnityEngine;

namespace ZALDATO
{
	public class AdConfig
	{
		public AdConfig()
		{
		}

		public AdConfig.AdFormat Format;

		public string TextOne;

		public string TextTwo;

		public string TextThree;

		public int NumberOne;

		public int NumberTwo;

		public int NumberThree;

		public enum AdFormat
		{
			BANNER = 2,
			INTERESTITIAL = 4,
			ICON = 16,
			MOREGAME = 32
		}
	}
}
