/*
 * Registers the letter repository and its rights type as one functional right definition.
 */
using BRADEREX.AccAuthorization.BL.Modularity;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.AccAuthorization.BL.Letters
{
    public class AccAuthLetterRightDef : RepositoryFunctionalRightDef<AccAuthLetter, long, AccAuthLetterRepository, AccAuthLetterRights>
    {
    }
}
