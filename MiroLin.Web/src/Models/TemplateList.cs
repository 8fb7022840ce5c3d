/*
 * A plain data holder that pairs an integer id with a description and an action string.
 */
using System;
using System.Web;

namespace MiroLin.Web.Models
{
    public class TemplateList
    {
        public int Id { get; set; }
        public string Description { get; set; }
        public string Action { get; set; }
    }
}
