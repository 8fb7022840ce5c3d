/*
 * Fields every batch-creatable entity exposes, plus Init to fill them from a
 * BatchCreationTemplate; EndDate is nullable.
 */
using System;

using BRADEREX.AccAuthorization.BL.Setup;

namespace BRADEREX.AccAuthorization.Web.Models.AccountAuthorization
{
	public interface IBatchCreator
	{
		string Description { get; set; }

		string PackCode { get; set; }

		DateTime StartDate { get; set; }

		DateTime? EndDate { get; set; }

		void Init(BatchCreationTemplate template);
	}
}
