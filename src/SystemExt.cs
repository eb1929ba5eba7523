using System.Collections.Generic;
using System.Linq;

namespace SystemExt
{
	public static class EnumerableExtensions
	{
		// Each item with its index, read as .item and .index.
		public static IEnumerable<(T item, int index)> Enumerated<T>(this IEnumerable<T> source)
		{
			return source.Select((item, index) => (item, index));
		}
	}
}
