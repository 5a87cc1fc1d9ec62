// ConvenientLib: the maker's general helper library. Maps sequences between model types by member name.
using System.Collections.Generic;
using ConvenientLib.Common.Sqls;

namespace ConvenientLib
{
    public static class MappingExtensions
    {
        /// <summary>Each item copied into a new TDest, member to member by name (as the row mappers match columns).</summary>
        public static IEnumerable<TDest> MapEnumerable<TSource, TDest>(this IEnumerable<TSource> source) where TDest : new()
        {
            foreach (TSource item in source)
            {
                object dest = new TDest();
                if (item != null) MemberMap.Copy(item, dest);
                yield return (TDest)dest;
            }
        }
    }
}
