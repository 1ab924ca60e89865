/*
 * Asks for a page by number and size; either value may be null.
 */
namespace GALREVAN.Framework.Common;

public class PaginationRequest
{
    public int? CurrentPage { get; set; }
    public int? PageSize { get; set; }
}
