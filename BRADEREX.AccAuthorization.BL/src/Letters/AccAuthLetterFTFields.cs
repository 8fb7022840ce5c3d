/*
 * Declares the full-text field container for letters, adding nothing to its generic base.
 */
using System.Linq.Expressions;
using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL.FullText;

namespace BRADEREX.AccAuthorization.BL.Letters
{
    public class AccAuthLetterFTFields : FullTextFieldsContainer<AccAuthLetter>
    {

    }
}
