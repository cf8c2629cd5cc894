using System.Collections.Generic;
using UnityEngine;

public static class ListExtensions
{
	public static void AddIfNotContains<T>(this List<T> _list, T _item)
	{
		if (!_list.Contains(_item))
		{
			_list.Add(_item);
		}
	}

	public static void RemoveIfContains<T>(this List<T> _list, T _item)
	{
		if (_list.Contains(_item))
		{
			_list.Remove(_item);
		}
	}

	/// <summary>
	/// A uniformly chosen item; the list must not be empty.
	/// </summary>
	public static T Random<T>(this List<T> _list)
	{
		return _list[UnityEngine.Random.Range(0, _list.Count)];
	}

	public static T LastItem<T>(this List<T> _list)
	{
		return _list[_list.Count - 1];
	}
}

public static class VectorExtensions
{
	/// <summary>
	/// A value between x and y.
	/// </summary>
	public static float Random(this Vector2 _range)
	{
		return UnityEngine.Random.Range(_range.x, _range.y);
	}

	/// <summary>
	/// True when the value lies between x and y, both included.
	/// </summary>
	public static bool Contain(this Vector2 _range, float _value)
	{
		return _range.x <= _value && _value <= _range.y;
	}
}

public static class GameObjectExtensions
{
	/// <summary>
	/// Sets the layer of the object and of all its children.
	/// </summary>
	public static void ChangeLayers(this GameObject _gameObject, int _layer)
	{
		_gameObject.layer = _layer;
		Transform transform = _gameObject.transform;
		for (int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).gameObject.ChangeLayers(_layer);
		}
	}
}

public static class NumberExtensions
{
	/// <summary>
	/// The number written with at least length digits, zeros in front: 7 with 3 gives "007".
	/// </summary>
	public static string ToStringWithLength(this int _value, int _length)
	{
		return _value.ToString("D" + _length);
	}

	public static float Sqr(this float _value)
	{
		return _value * _value;
	}
}

public static class ColorExtensions
{
	/// <summary>
	/// The new colour with the current colour's alpha.
	/// </summary>
	public static Color ToColorPreserveAlpha(this Color _current, Color _color)
	{
		return new Color(_color.r, _color.g, _color.b, _current.a);
	}
}
