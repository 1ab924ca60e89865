/*
 * Defines the document shape the example reads, which holds only a product name.
 */
namespace Example;

public class Product
{
    public string Name { get; set; }
}
