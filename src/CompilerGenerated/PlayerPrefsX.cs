/*
 * Wraps deserializer delegates that take a concrete array or List<T> of ints, floats, Vector2,
 * Vector3, Quaternion or Color so they can be stored as ArrayDeserializer or ListDeserializer
 * delegates that take a plain IList. Each adapter keeps the typed delegate in a field. Its static
 * Adapt builds an instance and returns a delegate bound to that instance's Invoke, which casts the
 * IList and forwards the other arguments unchanged. Array adapters pass a byte array and an int;
 * list adapters pass only the byte array.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public enum ArrayType
{
	/// <summary>
	/// Members take implicit values 0 through 7 in declaration order, so inserting or reordering
	/// one shifts the number of every member after it.
	/// </summary>
	Float,
	Int32,
	Bool,
	String,
	Vector2,
	Vector3,
	Quaternion,
	Color
}

namespace CompilerGenerated
{
	/// <summary>
	/// The array adapters for each element type follow this pattern; only the cast target and the
	/// field type differ.
	/// </summary>
	[Serializable]
	internal sealed class IntArrayAdapter
	{
		/// <summary>
		/// Set once by the constructor and called on every Invoke.
		/// </summary>
		protected IntArrayDeserializer intArray;

		public IntArrayAdapter(IntArrayDeserializer from)
		{
			intArray = from;
		}

		public void Invoke(IList arg0, byte[] arg1, int arg2)
		{
			// The explicit cast throws InvalidCastException unless arg0 is an int[]; a List<int>
			// or a float[] passed here fails before the wrapped delegate runs.
			intArray((int[])arg0, arg1, arg2);
		}

		public static ArrayDeserializer Adapt(IntArrayDeserializer from)
		{
			// The adapter instance lives on only as the target of the returned delegate, so each
			// Adapt call creates a separate wrapper.
			return new ArrayDeserializer(new IntArrayAdapter(from).Invoke);
		}
	}

	[Serializable]
	internal sealed class FloatArrayAdapter
	{
		protected FloatArrayDeserializer floatArray;

		public FloatArrayAdapter(FloatArrayDeserializer from)
		{
			floatArray = from;
		}

		public void Invoke(IList arg0, byte[] arg1, int arg2)
		{
			// The cast to float[] must match exactly; an int[] is not converted and throws.
			floatArray((float[])arg0, arg1, arg2);
		}

		public static ArrayDeserializer Adapt(FloatArrayDeserializer from)
		{
			return new ArrayDeserializer(new FloatArrayAdapter(from).Invoke);
		}
	}

	[Serializable]
	internal sealed class Vector2ArrayAdapter
	{
		protected Vector2ArrayDeserializer vector2Array;

		public Vector2ArrayAdapter(Vector2ArrayDeserializer from)
		{
			vector2Array = from;
		}

		public void Invoke(IList arg0, byte[] arg1, int arg2)
		{
			vector2Array((Vector2[])arg0, arg1, arg2);
		}

		public static ArrayDeserializer Adapt(Vector2ArrayDeserializer from)
		{
			return new ArrayDeserializer(new Vector2ArrayAdapter(from).Invoke);
		}
	}

	[Serializable]
	internal sealed class Vector3ArrayAdapter
	{
		protected Vector3ArrayDeserializer vector3Array;

		public Vector3ArrayAdapter(Vector3ArrayDeserializer from)
		{
			vector3Array = from;
		}

		public void Invoke(IList arg0, byte[] arg1, int arg2)
		{
			vector3Array((Vector3[])arg0, arg1, arg2);
		}

		public static ArrayDeserializer Adapt(Vector3ArrayDeserializer from)
		{
			return new ArrayDeserializer(new Vector3ArrayAdapter(from).Invoke);
		}
	}

	[Serializable]
	internal sealed class QuaternionArrayAdapter
	{
		protected QuaternionArrayDeserializer quaternionArray;

		public QuaternionArrayAdapter(QuaternionArrayDeserializer from)
		{
			quaternionArray = from;
		}

		public void Invoke(IList arg0, byte[] arg1, int arg2)
		{
			quaternionArray((Quaternion[])arg0, arg1, arg2);
		}

		public static ArrayDeserializer Adapt(QuaternionArrayDeserializer from)
		{
			return new ArrayDeserializer(new QuaternionArrayAdapter(from).Invoke);
		}
	}

	[Serializable]
	internal sealed class ColorArrayAdapter
	{
		protected ColorArrayDeserializer colorArray;

		public ColorArrayAdapter(ColorArrayDeserializer from)
		{
			colorArray = from;
		}

		public void Invoke(IList arg0, byte[] arg1, int arg2)
		{
			// This is the same cast-and-forward step as the other array adapters, with Color[] as
			// the required type.
			colorArray((Color[])arg0, arg1, arg2);
		}

		public static ArrayDeserializer Adapt(ColorArrayDeserializer from)
		{
			return new ArrayDeserializer(new ColorArrayAdapter(from).Invoke);
		}
	}

	/// <summary>
	/// List adapters differ from array adapters only in expecting List&lt;T&gt; and forwarding no
	/// int argument.
	/// </summary>
	[Serializable]
	internal sealed class IntListAdapter
	{
		protected IntListDeserializer intList;

		public IntListAdapter(IntListDeserializer from)
		{
			intList = from;
		}

		public void Invoke(IList arg0, byte[] arg1)
		{
			// Casts to List<int>, so an int[] holding the same values throws; array and list
			// adapters are not interchangeable.
			intList((List<int>)arg0, arg1);
		}

		public static ListDeserializer Adapt(IntListDeserializer from)
		{
			return new ListDeserializer(new IntListAdapter(from).Invoke);
		}
	}

	[Serializable]
	internal sealed class FloatListAdapter
	{
		protected FloatListDeserializer floatList;

		public FloatListAdapter(FloatListDeserializer from)
		{
			floatList = from;
		}

		public void Invoke(IList arg0, byte[] arg1)
		{
			floatList((List<float>)arg0, arg1);
		}

		public static ListDeserializer Adapt(FloatListDeserializer from)
		{
			return new ListDeserializer(new FloatListAdapter(from).Invoke);
		}
	}

	[Serializable]
	internal sealed class Vector2ListAdapter
	{
		protected Vector2ListDeserializer vector2List;

		public Vector2ListAdapter(Vector2ListDeserializer from)
		{
			vector2List = from;
		}

		public void Invoke(IList arg0, byte[] arg1)
		{
			vector2List((List<Vector2>)arg0, arg1);
		}

		public static ListDeserializer Adapt(Vector2ListDeserializer from)
		{
			return new ListDeserializer(new Vector2ListAdapter(from).Invoke);
		}
	}

	[Serializable]
	internal sealed class Vector3ListAdapter
	{
		protected Vector3ListDeserializer vector3List;

		public Vector3ListAdapter(Vector3ListDeserializer from)
		{
			vector3List = from;
		}

		public void Invoke(IList arg0, byte[] arg1)
		{
			vector3List((List<Vector3>)arg0, arg1);
		}

		public static ListDeserializer Adapt(Vector3ListDeserializer from)
		{
			return new ListDeserializer(new Vector3ListAdapter(from).Invoke);
		}
	}

	[Serializable]
	internal sealed class QuaternionListAdapter
	{
		protected QuaternionListDeserializer quaternionList;

		public QuaternionListAdapter(QuaternionListDeserializer from)
		{
			quaternionList = from;
		}

		public void Invoke(IList arg0, byte[] arg1)
		{
			quaternionList((List<Quaternion>)arg0, arg1);
		}

		public static ListDeserializer Adapt(QuaternionListDeserializer from)
		{
			return new ListDeserializer(new QuaternionListAdapter(from).Invoke);
		}
	}

	[Serializable]
	internal sealed class ColorListAdapter
	{
		protected ColorListDeserializer colorList;

		public ColorListAdapter(ColorListDeserializer from)
		{
			colorList = from;
		}

		public void Invoke(IList arg0, byte[] arg1)
		{
			// Forwards the list reference itself, so anything the wrapped delegate adds to it is
			// visible to the caller holding the IList.
			colorList((List<Color>)arg0, arg1);
		}

		public static ListDeserializer Adapt(ColorListDeserializer from)
		{
			// Returns a new delegate on each call, so two Adapt calls with the same argument give
			// delegates with different targets.
			return new ListDeserializer(new ColorListAdapter(from).Invoke);
		}
	}
}
