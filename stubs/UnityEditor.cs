// Stand-in for the Unity editor's asset database; the editor isn't here. Assets are kept in memory
// by path for the host's side to read back.
using System.Collections.Generic;
using UnityEngine;

namespace UnityEditor
{
	public static class AssetDatabase
	{
		private static readonly Dictionary<string, Object> assets = new();

		/// <summary>
		/// Replaces any asset already at the path.
		/// </summary>
		public static void CreateAsset(Object asset, string path)
		{
			assets[path] = asset;
		}

		public static void SaveAssets()
		{
		}

		public static T LoadAssetAtPath<T>(string assetPath) where T : Object
		{
			return assets.GetValueOrDefault(assetPath) as T;
		}
	}
}
