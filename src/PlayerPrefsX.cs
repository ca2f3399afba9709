/*
 * Stores int and string arrays under PlayerPrefs keys as Base64 strings. Each setter hands a
 * writer callback to Save, which writes the type byte before the elements and encodes the whole
 * buffer. Each getter calls Load, which decodes the string and returns the element bytes only when
 * the type byte matches. An unset key reads as an empty string, which decodes to no bytes, so the
 * getters then return empty arrays.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public delegate void ArrayDeserializer(IList list, byte[] bytes, int count);
public delegate void ListDeserializer(IList list, byte[] bytes);
public delegate void IntArrayDeserializer(int[] list, byte[] bytes, int count);
public delegate void FloatArrayDeserializer(float[] list, byte[] bytes, int count);
public delegate void Vector2ArrayDeserializer(Vector2[] list, byte[] bytes, int count);
public delegate void Vector3ArrayDeserializer(Vector3[] list, byte[] bytes, int count);
public delegate void QuaternionArrayDeserializer(Quaternion[] list, byte[] bytes, int count);
public delegate void ColorArrayDeserializer(Color[] list, byte[] bytes, int count);
public delegate void IntListDeserializer(List<int> list, byte[] bytes);
public delegate void FloatListDeserializer(List<float> list, byte[] bytes);
public delegate void Vector2ListDeserializer(List<Vector2> list, byte[] bytes);
public delegate void Vector3ListDeserializer(List<Vector3> list, byte[] bytes);
public delegate void QuaternionListDeserializer(List<Quaternion> list, byte[] bytes);
public delegate void ColorListDeserializer(List<Color> list, byte[] bytes);

/// <summary>
/// Keeps an array in one PlayerPrefs string: the Base64 of its ArrayType's value in one byte,
/// then the elements. A key that holds no array of the asked type gives an empty array.
/// </summary>
public static class PlayerPrefsX
{
	public static void SetIntArray(string key, int[] intArray)
	{
		// BinaryWriter writes each int as 4 bytes.
		Save(key, ArrayType.Int32, writer => Array.ForEach(intArray, writer.Write));
	}

	public static int[] GetIntArray(string key)
	{
		byte[] bytes = Load(key, ArrayType.Int32);
		// Four bytes per element: {3, -1, 70000} is stored as 12 bytes after the type byte and
		// reads back as 3 ints.
		int[] intArray = new int[bytes.Length / 4];
		CompilerGenerated.IntArrayAdapter.Adapt(ConvertToInt)(intArray, bytes, intArray.Length);
		return intArray;
	}

	public static void SetStringArray(string key, string[] stringArray)
	{
		// Each string is written with a length prefix, so an empty string round-trips as a zero
		// length.
		Save(key, ArrayType.String, writer => Array.ForEach(stringArray, writer.Write));
	}

	public static string[] GetStringArray(string key)
	{
		BinaryReader reader = new BinaryReader(new MemoryStream(Load(key, ArrayType.String)));
		List<string> stringList = new List<string>();
		// The element count is not stored, so strings are read until the element bytes run out.
		while (reader.BaseStream.Position < reader.BaseStream.Length)
			stringList.Add(reader.ReadString());
		return stringList.ToArray();
	}

	private static void Save(string key, ArrayType type, Action<BinaryWriter> write)
	{
		MemoryStream stream = new MemoryStream();
		BinaryWriter writer = new BinaryWriter(stream);
		writer.Write((byte)type);
		write(writer);
		PlayerPrefs.SetString(key, Convert.ToBase64String(stream.ToArray()));
	}

	// The bytes after the type.
	private static byte[] Load(string key, ArrayType type)
	{
		byte[] bytes = Convert.FromBase64String(PlayerPrefs.GetString(key));
		// A key that holds another ArrayType's array also gives no bytes, so it reads as empty
		// instead of as misread elements.
		return bytes.Length > 0 && bytes[0] == (byte)type ? bytes[1..] : new byte[0];
	}

	private static void ConvertToInt(int[] intArray, byte[] bytes, int count)
	{
		for (int i = 0; i < count; i++)
			intArray[i] = BitConverter.ToInt32(bytes, i * 4);
	}
}
