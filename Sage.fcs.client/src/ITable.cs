/*
 * Declares the late-bound COM shape of a table record: integer id, name, description, integer
 * input and output values, and last action user, all read-write.
 */
using System;
using System.Runtime.InteropServices;

namespace Sage.fcs.client
{
    [
    ComVisible(true),
    Guid("146B4B3F-3EF6-47EB-B2C1-A14291BC94A4"),
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch)
    ]
    public interface ITable
    {
        int id { get; set; }
        string name { get; set; }
        string description { get; set; }
        int input { get; set; }
        int output { get; set; }
        string lastactionuser { get; set; }
    }
}
