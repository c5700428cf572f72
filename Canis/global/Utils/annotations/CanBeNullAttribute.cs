/*
 * Marks a parameter, field, property or return value as one that may hold null.
 */
using System;

namespace Utils.annotations
{
	[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.ReturnValue)]
	public class CanBeNullAttribute : Attribute
	{
	}
}
