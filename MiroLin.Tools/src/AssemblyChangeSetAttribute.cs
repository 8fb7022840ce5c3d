/*
 * Assembly-level attribute holding one change-set string, applicable once per assembly; the
 * parameterless constructor sets it to an empty string.
 */
using System;
using System.Runtime.InteropServices;

namespace MiroLin.Tools
{
    [ComVisible(true)]
    [AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
    public sealed class AssemblyChangeSetAttribute : Attribute
    {
        public string ChangeSet { get; set; }

        public AssemblyChangeSetAttribute() : this(string.Empty)
        {
        }

        public AssemblyChangeSetAttribute(string changeSet)
        {
            ChangeSet = changeSet;
        }
    }

}
