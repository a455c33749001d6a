/*
 * Generic clamp helper for any IComparable type.
 */
using System;
using UnityEngine;

namespace Shared.Utils
{ 
    public class Utils : MonoBehaviour
    {
		/// <summary>
		/// Arguments are value, max, min; min is tested last, so Clamp(2, 3, 4) returns 4.
		/// </summary>
		public static T Clamp<T> ( T value, T max, T min) where T: System.IComparable<T>{

			T result = value;
			if(value.CompareTo(max) > 0) { 
				result = max; 
			}
			if(value.CompareTo(min) < 0) {
				result = min;
			}
			return result;
		}
	}
}
