/*
 * Registers CorrespondenceItem for full-text fields through an empty container subclass.
 */
using MiroLin.Tech.BL.FullText;

namespace BRADEREX.AccAuthorization.BL.Correspondence
{
    public class CorrespondenceItemFTFields : FullTextFieldsContainer<CorrespondenceItem>
    {
    }
    
    }
