/*
 * Holds a node's Key, ParentKey and Text plus an untyped Value; nothing checks that ParentKey
 * matches another Key.
 */
using System;

namespace lanviNix
{
	public class NodeData
	{
		private string _Key;
		private string _ParentKey;
		private string _Text;
		private Object _Value;

		public NodeData()
		{

		}

		public string Key { get => _Key; set => _Key = value; }
		public string ParentKey { get => _ParentKey; set => _ParentKey = value; }
		public string Text { get => _Text; set => _Text = value; }
		public object Value { get => _Value; set => _Value = value; }
	}
}
