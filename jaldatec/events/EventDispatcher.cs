/*
 * Holds a table from enum keys to delegates, which starts empty.
 */
using System;
using System.Collections.Generic;

namespace jaldatec.events
{
	public class EventDispatcher
	{
		protected Dictionary<Enum, Delegate> _table;

		public EventDispatcher()
		{
			this._table = new Dictionary<Enum, Delegate>();
		}
	}
}
