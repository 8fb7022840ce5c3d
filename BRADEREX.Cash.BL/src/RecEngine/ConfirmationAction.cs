/*
 * Holds a confirmation prompt: a flags value, its message text, and optional script text that is
 * set only after construction.
 */
using System;

namespace BRADEREX.Cash.BL.RecEngine
{
    public class ConfirmationAction
    {
        public ConfirmationAction(Enum flags, string msg)
        {
            this.Msg = msg;
            this.Flags = flags;
        }

        public Enum Flags { get; set; }

        public string Msg { get; set; }

        public string OnConfirmJs { get; set; }
    }
}
