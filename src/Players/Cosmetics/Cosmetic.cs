/*
 * Each cosmetic joins a shared list and, at Start, takes the look set by the current universe's
 * CosmeticActivated flag; the static methods later reapply that flag or force every cosmetic on or
 * off. Subclasses supply what Activate and Disactivate change.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Players.Cosmetics
{
	public abstract class Cosmetic : MonoBehaviour
	{
		static List<Cosmetic> cosmetics = new List<Cosmetic>();
		/// <summary>
		/// Returns the list itself, not a copy.
		/// </summary>
		public static List<Cosmetic> Cosmetics => cosmetics;

		Cores.Core core;


		public void Awake()
		{
			core = DesignPatterns.Singleton<Cores.Core>.Instance;

			cosmetics.AddIfNotContains(this);
		}
		
		public void Start()
		{
			UpdateActivation();
		}
		
		public void OnDestroy()
		{
			cosmetics.RemoveIfContains(this);
		}
		
		
		#region Core
		public static void UpdateCosmeticsActivation()
		{
			// Needs Core's CurrentUniverse set, unlike UpdateActivation.
			if (DesignPatterns.Singleton<Cores.Core>.Instance.CurrentUniverse.UniversData.CosmeticActivated)
			{
				foreach (Cosmetic cosmetic in cosmetics)
				{
					cosmetic.Activate();
				}
			}
			else
			{
				foreach (Cosmetic cosmetic in cosmetics)
				{
					cosmetic.Disactivate();
				}
			}
		}

		public static void ForceCosmeticsActivate()
		{
			foreach (Cosmetic cosmetic in cosmetics)
			{
				cosmetic.Activate();
			}
		}

		public static void ForceCosmeticsDisactivate()
		{
			foreach (Cosmetic cosmetic in cosmetics)
			{
				cosmetic.Disactivate();
			}
		}
		#endregion
		
		
		#region Utils
		void UpdateActivation()
		{
			// With no current universe the cosmetic is left as it is.
			if (core.CurrentUniverse != null)
			{
				if (core.CurrentUniverse.UniversData.CosmeticActivated)
				{
					Activate();
				}
				else
				{
					Disactivate();
				}
			}
		}
		
		protected abstract void Activate();

		protected abstract void Disactivate();
		#endregion
	}
}
