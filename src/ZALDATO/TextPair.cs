/*
 * Plain data holder pairing two strings; both fields start null.
 */
using UnityEngine.Advertisements.Android;
using UnityEngine;

namespace ZALDATO
{
	public class TextPair
	{
		public string FirstText;
		public string SecondText;
	}
}
