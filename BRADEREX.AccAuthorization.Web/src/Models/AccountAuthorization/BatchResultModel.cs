/*
 * BatchResultModel holds one list of simple and one list of validated delegation view models, each
 * created empty with a getter-only property. BatchTemplateListModel is a plain record of id,
 * description and action.
 */
using System;
using System.Collections.Generic;

namespace BRADEREX.AccAuthorization.Web.Models.AccountAuthorization
{
    public class BatchResultModel
    {
        public List<DelegationSimpleViewModel> DelegationSimpleViewModels { get; } = new List<DelegationSimpleViewModel>();

        public List<DelegationValidatedViewModel> DelegationValidatedViewModels { get; } = new List<DelegationValidatedViewModel>();
    }

    public class BatchTemplateListModel
    {
        public long Id { get; set; }
        public string Description { get; set; }
        public string Action { get; set; }
    }
}
