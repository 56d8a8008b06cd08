/*
 * Plain data record of nine text fields, each initialised to an empty string, and two nullable
 * integers that stay null until assigned.
 */
using UnityEngine;

namespace ZALDATO
{
	public class ProfileRecord
	{
		public ProfileRecord()
		{
		}

		public string TextOne = string.Empty;

		public string TextTwo = string.Empty;

		public string TextThree = string.Empty;

		public string TextFour = string.Empty;

		public string TextFive = string.Empty;

		public int? OptionalNumberOne;

		public string TextSix = string.Empty;

		public int? OptionalNumberTwo;

		public string TextSeven = string.Empty;

		public string TextEight = string.Empty;

		public string TextNine = string.Empty;
	}
}
