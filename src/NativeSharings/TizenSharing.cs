/*
 * Declares TizenSharing in NativeSharings as a class with no members.
 */
using UnityEngine;

namespace NativeSharings
{
	public class TizenSharing {}
}
