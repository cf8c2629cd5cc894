// Stand-in for Unity's LayerMask: a 32-bit layer mask, with layer names from the project settings (Engine.LayerNames).
using System;

namespace UnityEngine
{
	[Serializable]
	public struct LayerMask
	{
		[SerializeField] int m_Mask;

		public int value { get => m_Mask; set => m_Mask = value; }

		public static implicit operator int(LayerMask mask) => mask.m_Mask;
		public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };

		public static string LayerToName(int layer)
		{
			string[] names = Engine.LayerNames;
			if (names == null || layer < 0 || layer >= names.Length)
				return "";
			return names[layer] ?? "";
		}

		public static int NameToLayer(string layerName)
		{
			string[] names = Engine.LayerNames;
			if (names == null || string.IsNullOrEmpty(layerName))
				return -1;
			for (int i = 0; i < names.Length; i++)
				if (names[i] == layerName)
					return i;
			return -1;
		}

		public static int GetMask(params string[] layerNames)
		{
			if (layerNames == null)
				throw new ArgumentNullException(nameof(layerNames));
			int mask = 0;
			foreach (string name in layerNames)
			{
				int layer = NameToLayer(name);
				if (layer != -1)
					mask |= 1 << layer;
			}
			return mask;
		}
	}
}
