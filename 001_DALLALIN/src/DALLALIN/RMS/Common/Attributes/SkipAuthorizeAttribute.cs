/*
 * Empty attribute class; lacking AttributeUsage, it may mark any target once.
 */
using System;

namespace DALLALIN.RMS.Common.Attributes;

public class SkipAuthorizeAttribute: Attribute
{
}
