using System;
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Attachments;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Modularity;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using AccAuthLetter = BRADEREX.AccAuthorization.BL.Letters.AccAuthLetter;
using AccAuthLetterFileStore = BRADEREX.AccAuthorization.BL.Letters.AccAuthLetterFileStore;
using UserRole = MiroLin.Tech.BL.Users.UserRole;

namespace Presentation.Test;

public partial class DBInitializerTHTests : IDBInitializer
{
	public static void PolpulateProblemDomainUIData()
	{
		ISessionHelper sessionHelper = IocContainer.Get<ISessionHelper>();
		IRepository<AttachmentRole, short> repoAttachmentRole = IocContainer.Get<IRepository<AttachmentRole, short>>();
		AttachmentType attachmentTypeTextFile = (from att in IocContainer.Get<IRepository<AttachmentType, short>>().Queryable
		                                         where att.Name == "TEXT_FILE"
		                                         select att).FirstOrDefault();
		AttachmentType attachmentTypeBankFile = (from att in IocContainer.Get<IRepository<AttachmentType, short>>().Queryable
		                                         where att.Name == "IMPORT_FILE"
		                                         select att).FirstOrDefault();
		// The base directory gets a trailing backslash because each Populate*BankFiles method
		// appends a bare file name to it, giving for example "...\bin\MT940_1R_0M.txt".
		string currentDirectory = AppDomain.CurrentDomain.BaseDirectory + "\\";
		// The sample attachments and the letter links share one transaction, so the files added to
		// the letter are the same objects saved just above.
		sessionHelper.DoInTransaction(delegate()
		{
			IRepository<AttachedFileStore, long> repository = IocContainer.Get<IRepository<AttachedFileStore, long>>();
			AttachedFileStore attachedFileStore = new AttachedFileStore
			{
				AttacheDateTime = DateTimeHelper.UtcNow,
				Name = "test1.txt",
				FileSize = 200L,
				Type = attachmentTypeTextFile
			};
			attachedFileStore.SetContentWithoutEncryption(new byte[0]);
			AttachedFileStore attachedFileStore2 = new AttachedFileStore
			{
				AttacheDateTime = DateTimeHelper.UtcNow,
				Name = "test2.txt",
				FileSize = 100L,
				Type = attachmentTypeTextFile
			};
			attachedFileStore2.SetContentWithoutEncryption(new byte[0]);
			repository.Update(new AttachedFileStore[2] { attachedFileStore, attachedFileStore2 });
			MiroLin.Tech.BL.Attachments.AttachmentRole role = repoAttachmentRole.Queryable.FirstOrDefault((MiroLin.Tech.BL.Attachments.AttachmentRole ar) => ar.Code == "role1");
			MiroLin.Tech.BL.Attachments.AttachmentRole role2 = repoAttachmentRole.Queryable.FirstOrDefault((MiroLin.Tech.BL.Attachments.AttachmentRole ar) => ar.Code == "role2");
			IRepository<AttachedFileStore, long> repository2 = IocContainer.Get<IRepository<AttachedFileStore, long>>();
			AttachedFileStore attachedFileStore3 = new AttachedFileStore
			{
				AttacheDateTime = DateTimeHelper.UtcNow,
				Name = "test1.txt",
				FileSize = 200L,
				Type = attachmentTypeTextFile,
				Role = role
			};
			attachedFileStore3.SetContentWithoutEncryption(new byte[0]);
			AttachedFileStore attachedFileStore4 = new AttachedFileStore
			{
				AttacheDateTime = DateTimeHelper.UtcNow,
				Name = "test2.txt",
				FileSize = 100L,
				Type = attachmentTypeTextFile,
				Role = role2
			};
			attachedFileStore4.SetContentWithoutEncryption(new byte[0]);
			repository2.Update(new AttachedFileStore[2] { attachedFileStore3, attachedFileStore4 });
			IRepository<AccAuthLetter, long> repository3 = IocContainer.Get<IRepository<AccAuthLetter, long>>();
			AccAuthLetter accAuthLetter = repository3.Queryable.FirstOrDefault((AccAuthLetter l) => l.Description == "letter1");
			// With no letter described as "letter1", the delegate returns here, skipping only the
			// letter links; the four attachments above are still saved.
			if (accAuthLetter == null)
			{
				return;
			}
			accAuthLetter.Files.Add(new AccAuthLetterFileStore
			{
				FileStore = attachedFileStore
			});
			accAuthLetter.Files.Add(new AccAuthLetterFileStore
			{
				FileStore = attachedFileStore2
			});
			repository3.Update(accAuthLetter);
		});
		// Each seeding step runs in its own transaction followed by EndSession, so one step's
		// entities do not stay in the session of the next step.
		sessionHelper.EndSession();

		// PopulateCAMT053BankFiles and PopulateXRTCERGBankFiles have empty bodies, so their
		// transactions store nothing.
		sessionHelper.DoInTransaction(delegate()
		{
			PopulateCAMT053BankFiles(currentDirectory, attachmentTypeBankFile);
		});
		sessionHelper.EndSession();

		sessionHelper.DoInTransaction(delegate()
		{
			PopulateMT940BankFiles(currentDirectory, attachmentTypeBankFile);
		});
		sessionHelper.EndSession();

		sessionHelper.DoInTransaction(delegate()
		{
			PopulateXRTCERGBankFiles(currentDirectory, attachmentTypeBankFile);
		});
		sessionHelper.EndSession();

		sessionHelper.DoInTransaction(delegate()
		{
#if TH_STRUCTURES // in DBInitializerTHTests.ImportStructures.cs, left out: see Presentation.Test.csproj
			PopulateImportFiles(attachmentTypeBankFile);
#endif
		});
		sessionHelper.EndSession();

		sessionHelper.DoInTransaction(delegate()
		{
			PopulateCAMT086BankFiles(currentDirectory, attachmentTypeBankFile);
		});
		sessionHelper.EndSession();
		sessionHelper.DoInTransaction(delegate()
		{
			// Everything below runs in one transaction, so the filter, both list views and all
			// their columns, groupings, sortings and details are committed or rolled back
			// together.
			IRepository<EntityFilterParameters, long> repository4 = IocContainer.Get<IRepository<EntityFilterParameters, long>>();
			IRepository<EntityFilterParameter, long> repository5 = IocContainer.Get<IRepository<EntityFilterParameter, long>>();
			MiroLin.Tech.BL.Users.UserProfile profile = (from p in IocContainer.Get<IRepository<MiroLin.Tech.BL.Users.UserProfile, long>>().Queryable
			                                             where p.Code == "General"
			                                             select p).FirstOrDefault();
			EntityFilterParameters entityFilterParameters = new EntityFilterParameters
			{
				Code = "EUROZONE",
				EntityPath = typeof(Country).FullName,
				IsDefault = true,
				Profile = profile
			};
			repository4.Update(entityFilterParameters);
			EntityFilterParameter entityFilterParameter = new EntityFilterParameter
			{
				FilterPropertyValue = "EUR",
				Operator = MiroLin.BL.FilterOperator.Equal
			};
			// The property path is the assembly-qualified Country type name, then "#", then the
			// member path, here the currency id.
			entityFilterParameter.PropertyPath = typeof(Country).AssemblyQualifiedName + "#Currency.Id";
			// The type is stored as text and matches FilterPropertyValue "EUR", which is a string.
			entityFilterParameter.PropertyType = typeof(string).ToString();
			entityFilterParameter.Owner = entityFilterParameters;
			repository5.Update(entityFilterParameter);
			IRepository<EntityViewParameters, long> repository6 = IocContainer.Get<IRepository<EntityViewParameters, long>>();
			IRepository<EntityViewColumnParameter, long> repository7 = IocContainer.Get<IRepository<EntityViewColumnParameter, long>>();
			IRepository<EntityViewColumnForXGroupParameter, long> repository8 = IocContainer.Get<IRepository<EntityViewColumnForXGroupParameter, long>>();
			IRepository<EntityViewColumnForSortParameter, long> repository9 = IocContainer.Get<IRepository<EntityViewColumnForSortParameter, long>>();
			IRepository<EntityViewDetailParameter, long> repository10 = IocContainer.Get<IRepository<EntityViewDetailParameter, long>>();
			// This view is saved before its columns, groupings and sortings are added and saved
			// through their own repositories, one repository per kind.
			EntityViewParameters entityViewParameters = new EntityViewParameters
			{
				Code = "ByCompany",
				EntityPath = typeof(Account).FullName,
				IsDefault = true,
				PageSize = 0,
				Profile = profile
			};
			repository6.Update(entityViewParameters);
			entityViewParameters.AddColumn<Account, long>((Account entity) => entity.Code);
			entityViewParameters.AddColumn<Account, long>((Account entity) => entity.Description);
			entityViewParameters.AddColumn<Account, long>((Account entity) => entity.AccOwner.Code);
			entityViewParameters.AddColumn<Account, long>((Account entity) => entity.Branch.Code);
			entityViewParameters.AddColumn<Account, long>((Account entity) => entity.Branch.Bank.Country.Description);
			repository7.Update(entityViewParameters.Columns);
			entityViewParameters.AddGrouping<Account, long>((Account entity) => entity.AccOwner.Code);
			repository8.Update(entityViewParameters.Groupings);
			entityViewParameters.AddSorting<Account, long>((Account entity) => entity.Branch.Bank.Country.Description);
			// Accounts are sorted by bank country description first and by account code within
			// each country, in the order these calls are made.
			entityViewParameters.AddSorting<Account, long>((Account entity) => entity.Code);
			repository9.Update(entityViewParameters.Sortings);
			EntityViewParameters entityViewParameters2 = new EntityViewParameters
			{
				Code = "ByProfile",
				EntityPath = typeof(MiroLin.Tech.BL.Users.User).FullName,
				IsDefault = true,
				PageSize = 0,
				Profile = profile
			};
			repository6.Update(entityViewParameters2);
			entityViewParameters2.AddColumn<MiroLin.Tech.BL.Users.User, int>((MiroLin.Tech.BL.Users.User entity) => entity.Code);
			entityViewParameters2.AddColumn<MiroLin.Tech.BL.Users.User, int>((MiroLin.Tech.BL.Users.User entity) => entity.Description);
			entityViewParameters2.AddColumn<MiroLin.Tech.BL.Users.User, int>((MiroLin.Tech.BL.Users.User entity) => entity.Email);
			// This column and the grouping below take their member path from UserTechInfo, not
			// User, and carry their own captions, "Last Login" and "Profile".
			entityViewParameters2.AddColumn<MiroLin.Tech.BL.Users.UserTechInfo, int>((MiroLin.Tech.BL.Users.UserTechInfo entity) => entity.LastLoginDateTime, "Last Login");
			repository7.Update(entityViewParameters2.Columns);
			entityViewParameters2.AddDetail<MiroLin.Tech.BL.Users.User, int>((MiroLin.Tech.BL.Users.User entity) => entity.UserRoles);
			repository10.Update(entityViewParameters2.Details);
			entityViewParameters2.AddGrouping<MiroLin.Tech.BL.Users.UserTechInfo, int>((MiroLin.Tech.BL.Users.UserTechInfo entity) => entity.GrpPrfl.Code, "Profile");
			repository8.Update(entityViewParameters2.Groupings);
		});
		sessionHelper.EndSession();
		// PopulateStructures runs outside DoInTransaction, so any transaction it needs is opened
		// inside it.
#if TH_STRUCTURES // in DBInitializerTHTests.ImportStructures.cs, left out: see Presentation.Test.csproj
		PopulateStructures();
#endif
		sessionHelper.EndSession();
	}

	/// <summary>
	/// Neither this method nor PopulateAFB120BankFiles is called from PolpulateProblemDomainUIData.
	/// </summary>
	private static void PopulateAEB43BankFiles(string folderPath, MiroLin.Tech.BL.Attachments.AttachmentType attachmentTypeBankFile)
	{
		// FirstOrDefault gives null when no structure has code "AEB43", and StoreBankFile then
		// saves an incoming file that has no import structure.
		MiroLin.Tech.BL.ExportImport.Structure structure = (from s in IocContainer.Get<IRepository<MiroLin.Tech.BL.ExportImport.Structure, long>>().Queryable
		                                                    where s.Code == "AEB43"
		                                                    select s).FirstOrDefault();
		StoreBankFile(folderPath + "AEB43-1R-0M.txt", "AEB43-1R-0M", attachmentTypeBankFile, structure);
	}

	private static void PopulateAFB120BankFiles(string folderPath, MiroLin.Tech.BL.Attachments.AttachmentType attachmentTypeBankFile)
	{
		MiroLin.Tech.BL.ExportImport.Structure structure = (from s in IocContainer.Get<IRepository<MiroLin.Tech.BL.ExportImport.Structure, long>>().Queryable
		                                                    where s.Code == "AFB120"
		                                                    select s).FirstOrDefault();
		StoreBankFile(folderPath + "AFB120E-5R-10000M.txt", "AFB120E-5R-10000M", attachmentTypeBankFile, structure);
	}

	/// <summary>
	/// The body is empty, so the transaction that calls it stores nothing.
	/// </summary>
	private static void PopulateCAMT053BankFiles(string folderPath, MiroLin.Tech.BL.Attachments.AttachmentType attachmentTypeBankFile)
	{
	}

	private static void PopulateMT940BankFiles(string folderPath, MiroLin.Tech.BL.Attachments.AttachmentType attachmentTypeBankFile)
	{
		MiroLin.Tech.BL.ExportImport.Structure structure = (from s in IocContainer.Get<IRepository<MiroLin.Tech.BL.ExportImport.Structure, long>>().Queryable
		                                                    where s.Code == "MT940"
		                                                    select s).FirstOrDefault();
		StoreBankFile(folderPath + "MT940_1R_0M.txt", "MT940_1R_0M", attachmentTypeBankFile, structure);
	}

	private static void PopulateXRTCERGBankFiles(string folderPath, MiroLin.Tech.BL.Attachments.AttachmentType attachmentTypeBankFile)
	{
	}

	private static void PopulateCAMT086BankFiles(string folderPath, MiroLin.Tech.BL.Attachments.AttachmentType attachmentTypeBankFile)
	{
		IRepository<MiroLin.Tech.BL.ExportImport.Structure, long> repository = IocContainer.Get<IRepository<MiroLin.Tech.BL.ExportImport.Structure, long>>();
		// Both structures are looked up through the same repository. The XML structure serves two
		// sample files, and the JSON structure serves one.
		MiroLin.Tech.BL.ExportImport.Structure importStructXML = (from s in repository.Queryable
		                                                          where s.Code == "CAMT086"
		                                                          select s).FirstOrDefault();
		MiroLin.Tech.BL.ExportImport.Structure importStructJson = (from s in repository.Queryable
		                                                           where s.Code == "CAMT086_JSON"
		                                                           select s).FirstOrDefault();
		StoreBankFile(folderPath + "BSB_message_example_lite.xml", "CAMT086 little xml", attachmentTypeBankFile, importStructXML);
		StoreBankFile(folderPath + "BSB_message_example_full.xml", "CAMT086 full xml", attachmentTypeBankFile, importStructXML);
		// This JSON sample is linked to the CAMT086_JSON structure, not to the XML one.
		StoreBankFile(folderPath + "BSB_message_example_full_corr.xml.json", "CAMT086 full json", attachmentTypeBankFile, importStructJson);
	}

	/// <summary>
	/// Reads the file from disk, saves it as an attachment of the given type, and records it as an
	/// incoming file that refers to that attachment and to importStruct, which may be null. The
	/// caller supplies the transaction.
	/// </summary>
	private static MiroLin.Tech.BL.ExportImport.IncomingFile StoreBankFile(string path, string description, MiroLin.Tech.BL.Attachments.AttachmentType attachmentType, MiroLin.Tech.BL.ExportImport.Structure importStruct)
	{
		byte[] content;
		long fileSize;
		MiroLin.Tools.Utils.ReadFromFile(path, out content, out fileSize);
		MiroLin.Tech.BL.ExportImport.IncomingFile result;
		// Functional rights are checked again once this using block is disposed. Both saves happen
		// inside it, so they are not blocked by the rights of the current user.
		using (IocContainer.Get<MiroLin.Tech.BL.Security.IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
		{
			AttachedFileStore attachedFileStore = new AttachedFileStore
			{
				AttacheDateTime = DateTimeHelper.UtcNow,
				Description = description,
				Name = path,
				FileSize = fileSize,
				Type = attachmentType
			};
			attachedFileStore.SetContentWithoutEncryption(content);
			// The attachment is saved before the incoming file that refers to it.
			IocContainer.Get<IRepository<AttachedFileStore, long>>().Update(attachedFileStore);
			MiroLin.Tech.BL.ExportImport.IncomingFile incomingFile = new MiroLin.Tech.BL.ExportImport.IncomingFile
			{
				ImportStructure = importStruct,
				FileStore = attachedFileStore
			};
			result = incomingFile;
			IocContainer.Get<IRepository<MiroLin.Tech.BL.ExportImport.IncomingFile, long>>().Update(incomingFile);
		}
		return result;
	}
}
