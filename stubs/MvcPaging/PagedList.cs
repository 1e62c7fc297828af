// Stand-in for the MvcPaging library (not served by NuGet here), written from what this program
// calls: IPagedList, IPagedList<T>, PagedList<T> and the ToPagedList extensions. Pages count from 1.
using System;
using System.Collections.Generic;
using System.Linq;

namespace MvcPaging
{
    public interface IPagedList
    {
        int PageNumber { get; }
        int PageSize { get; }
        int TotalItemCount { get; }
        int PageCount { get; }
        bool HasPreviousPage { get; }
        bool HasNextPage { get; }
    }

    public interface IPagedList<T> : IPagedList, IList<T>
    {
    }

    /// <summary>
    /// One page of items. Without a total count the page is cut from the source; with one, the
    /// source already holds just that page.
    /// </summary>
    public class PagedList<T> : List<T>, IPagedList<T>
    {
        public PagedList(IEnumerable<T> source, int index, int pageSize) : this(source, index, pageSize, null) { }
        public PagedList(IQueryable<T> source, int index, int pageSize) : this((IEnumerable<T>)source, index, pageSize, null) { }
        public PagedList(IQueryable<T> source, int index, int pageSize, int? totalCount) : this((IEnumerable<T>)source, index, pageSize, totalCount) { }

        public PagedList(IEnumerable<T> source, int index, int pageSize, int? totalCount)
        {
            PageNumber = index;
            PageSize = pageSize;
            if (totalCount.HasValue)
            {
                TotalItemCount = totalCount.Value;
                AddRange(source);
            }
            else
            {
                TotalItemCount = source.Count();
                AddRange(source.Skip((index - 1) * pageSize).Take(pageSize));
            }
        }

        public int PageNumber { get; private set; }
        public int PageSize { get; private set; }
        public int TotalItemCount { get; private set; }
        public int PageCount
        {
            get { return PageSize > 0 ? (TotalItemCount + PageSize - 1) / PageSize : 0; }
        }
        public bool HasPreviousPage
        {
            get { return PageNumber > 1; }
        }
        public bool HasNextPage
        {
            get { return PageNumber < PageCount; }
        }
    }

    public static class PagingExtensions
    {
        public static IPagedList<T> ToPagedList<T>(this IEnumerable<T> source, int pageIndex, int pageSize)
        {
            return new PagedList<T>(source, pageIndex, pageSize);
        }

        public static IPagedList<T> ToPagedList<T>(this IEnumerable<T> source, int pageIndex, int pageSize, int totalCount)
        {
            return new PagedList<T>(source, pageIndex, pageSize, totalCount);
        }
    }
}
