/*
 * Adds a Swap extension that exchanges two elements of a List in place.
 */
using System.Collections.Generic;

namespace CustomExtensions
{
	public static class ListExtensions
	{
		public static void Swap<T>(this List<T> list, int indexA, int indexB)
		{
			T temp = list[indexA];
			list[indexA] = list[indexB];
			list[indexB] = temp;
		}
	}
}
