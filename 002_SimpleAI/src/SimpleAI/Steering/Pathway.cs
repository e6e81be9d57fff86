/*
 * Base class for path shapes; it holds no data or behaviour of its own.
 */
using UnityEngine;

namespace SimpleAI.Steering
{
	public class Pathway
	{
		public Pathway()
		{
		}
	}

}
