/*
 * Holds one page of results together with its number, its size and the totals behind it.
 */
namespace GALREVAN.Framework.Common;

public class Pagination<T>
{
    public int CurrentPage { get; set; }
    public int PageSize { get; set; }
    public int TotalPages { get; set; }
    public int TotalRecords { get; set; }
    public int NumberOfRecords { get; set; }
    public List<T> Content { get; set; }
}
