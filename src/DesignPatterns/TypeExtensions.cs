/*
 * Forwards to the framework's CustomAttributeExtensions lookup for one attribute type on a type,
 * inherited or not.
 */
using System;
using System.Reflection;

namespace DesignPatterns
{
	public static class TypeExtensions
	{
		public static TAttribute GetCustomAttribute<TAttribute>(Type _type, bool _inherit) where TAttribute : Attribute
		{
			return CustomAttributeExtensions.GetCustomAttribute<TAttribute>(_type, _inherit);
		}
	}
}
