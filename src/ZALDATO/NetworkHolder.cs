/*
 * Wraps one public list of integer network ids, which is null until assigned.
 */
using System.Collections.Generic;

namespace ZALDATO
{
	public class NetworkHolder
	{
		public List<int> NetworkIds;
	}
}
