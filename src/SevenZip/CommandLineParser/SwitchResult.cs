/*
 * Plain data holder for one switch's parse result: presence and minus flags, collected post
 * strings and a char index.
 */
using System.Collections;

namespace SevenZip.CommandLineParser
{
	public class SwitchResult
	{
		public bool ThereIs;
		public bool WithMinus;
		public ArrayList PostStrings = new ArrayList();
		public int PostCharIndex;

		public SwitchResult()
		{
			ThereIs = false;
		}
	}
}
