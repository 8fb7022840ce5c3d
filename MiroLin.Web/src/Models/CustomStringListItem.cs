/*
 * A name and value pair with an optional group, whose ToString gives "A B [1]" for Group A, Name B
 * and Value 1.
 */
using System.Web;

namespace MiroLin.Web.Models
{
    public class CustomStringListItem
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public string Group { get; set; }

        public override string ToString()
        {
            return this.Group + " " + this.Name + " [" + this.Value + "]";
        }
    }
}
