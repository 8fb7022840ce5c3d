/*
 * Seeds test data for the import feature: it builds two import structure definitions, one for User
 * records and one for BnkStatement records, and saves both through a repository taken from the IoC
 * container. Each structure is an ordered list of row fields, either marker fields carrying a
 * Condition character or property fields pointing at a path on the entity. PouplateRejects then
 * creates a reject for the user file and links it to the STRCT_USR1 structure, which it looks up
 * by code, so the structures must be saved before it runs. ImportJSON loads a JSON file from the
 * test assembly's folder and saves every object parsed from it.
 */
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Attachments;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Modularity;
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using MiroLin.BL.Serialization;
using User = MiroLin.Tech.BL.Users.User;

namespace Presentation.Test
{
    public partial class DBInitializerTHTests : IDBInitializer
    {
        #region Private Static Methods

        /// <summary> Populate Structures </summary>
        private static void PopulateStructures()
        {

            // Nothing is saved while the fields are being added; both structures are written in
            // one Update call at the end.
            IRepository<Structure, long> dbxStructRepo = IocContainer.Get<IRepository<Structure, long>>();
            
            // The user structure uses ";" as its delimiter, and its fields are told apart by
            // Order, running 0 to 10.
            Structure dbxStructUSR1 = new Structure()
            {
                Code = "STRCT_USR1",
                DefaultRowType = StructureRowType.SingleRow,
                DefaultDelimiter = ";",
                IsMultiRow = false,
                UsedIn = StructureUsageType.Both,
                EntityType = typeof(User)
            };
            // Marker fields have no entity property, so Path is a plain label, and Condition holds
            // the marker character, here "@" for the row start.
            dbxStructUSR1.Fields.Add(new StructureRowField()
            {
                Order = 0,
                FieldType = StructureFieldType.RowStart,
                Path = "RowStart",
                RowType = StructureRowType.SingleRow,
                IsMandatory = true,
                IsIncluded = true,
                Condition = "@",
            });
            // Property fields take their path from a typed lambda, so renaming or retyping the
            // User property breaks compilation here instead of at import time; only Code is
            // mandatory among the single-row properties.
            dbxStructUSR1.Fields.Add(new StructureRowField()
            {
                Order = 1,
                FieldType = StructureFieldType.Property,
                Path = new PropertyPathInfo((Expression<Func<User, string>>)(u => u.Code)),
                RowType = StructureRowType.SingleRow,
                IsMandatory = true,
                IsIncluded = true
            });
            dbxStructUSR1.Fields.Add(new StructureRowField()
            {
                Order = 2,
                FieldType = StructureFieldType.Property,
                Path = new PropertyPathInfo((Expression<Func<User, string>>)(u => u.Name)),
                RowType = StructureRowType.SingleRow,
                IsMandatory = false,
                IsIncluded = true
            });
            dbxStructUSR1.Fields.Add(new StructureRowField()
            {
                Order = 3,
                FieldType = StructureFieldType.Property,
                Path = new PropertyPathInfo((Expression<Func<User, string>>)(u => u.Email)),
                RowType = StructureRowType.SingleRow,
                IsMandatory = false,
                IsIncluded = true
            });
            // The lambda's result type must match the property, DateTime here, or the expression
            // will not compile.
            dbxStructUSR1.Fields.Add(new StructureRowField()
            {
                Order = 4,
                FieldType = StructureFieldType.Property,
                Path = new PropertyPathInfo((Expression<Func<User, DateTime>>)(u => u.CreationDateTime)),
                RowType = StructureRowType.SingleRow,
                IsMandatory = false,
                IsIncluded = true
            });

            // Orders 5 to 10 switch to MultiRow with fixed Lengths, describing a block for the
            // user's roles that is opened and closed by "#" with "|" between entries.
            dbxStructUSR1.Fields.Add(new StructureRowField()
            {
                Order = 5,
                FieldType = StructureFieldType.DetailStart,
                Path = "DetailStart",
                RowType = StructureRowType.MultiRow,
                Length = 1,
                IsMandatory = true,
                IsIncluded = true,
                Condition = "#"
            });
            dbxStructUSR1.Fields.Add(new StructureRowField()
            {
                Order = 6,
                FieldType = StructureFieldType.DetailSeparator,
                Path = "DetailSeparator",
                RowType = StructureRowType.MultiRow,
                Length = 1,
                IsMandatory = true,
                IsIncluded = true,
                Condition = "|"
            });
            // Role paths are given as text plus the owning type, so the compiler does not check
            // them. The three role columns are 5, 10 and 20 characters wide. Id is mandatory but
            // has IsIncluded false, unlike Code and Description.
            dbxStructUSR1.Fields.Add(new StructureRowField()
            {
                Order = 7,
                FieldType = StructureFieldType.Property,
                Path = new PropertyPathInfo(typeof(User), "UserRoles.Id"),
                RowType = StructureRowType.MultiRow,
                Length = 5,
                IsMandatory = true,
                IsIncluded = false
            });
            dbxStructUSR1.Fields.Add(new StructureRowField()
            {
                Order = 8,
                FieldType = StructureFieldType.Property,
                Path = new PropertyPathInfo(typeof(User), "UserRoles.Code"),
                RowType = StructureRowType.MultiRow,
                Length = 10,
                IsMandatory = true,
                IsIncluded = true
            });
            dbxStructUSR1.Fields.Add(new StructureRowField()
            {
                Order = 9,
                FieldType = StructureFieldType.Property,
                Path = new PropertyPathInfo(typeof(User), "UserRoles.Description"),
                RowType = StructureRowType.MultiRow,
                Length = 20,
                IsMandatory = true,
                IsIncluded = true
            });

            // The closing marker reuses "#", the same character as DetailStart at Order 5.
            dbxStructUSR1.Fields.Add(new StructureRowField()
            {
                Order = 10,
                FieldType = StructureFieldType.DetailEnd,
                Path = "DetailEnd",
                RowType = StructureRowType.MultiRow,
                Length = 1,
                IsMandatory = true,
                IsIncluded = true,
                Condition = "#"
            });

            // The bank statement structure keeps the same ";" delimited single-row layout with
            // Orders 0 to 8 and has no detail block.
            Structure dbxStructBNK1 = new Structure()
            {
                Code = "STRCT_BNK1",
                DefaultRowType = StructureRowType.SingleRow,
                DefaultDelimiter = ";",
                IsMultiRow = false,
                UsedIn = StructureUsageType.Both,
                EntityType = typeof(BnkStatement)
            };

            dbxStructBNK1.Fields.Add(new StructureRowField()
            {
                Order = 0,
                FieldType = StructureFieldType.RowStart,
                Path = "RowStart",
                RowType = StructureRowType.SingleRow,
                IsMandatory = true,
                IsIncluded = true,
                Condition = "@",
            });

            // The lambda records the whole chain Account, Master, Code, so the value is reached
            // through two related objects.
            dbxStructBNK1.Fields.Add(new StructureRowField()
            {
                Order = 1,
                FieldType = StructureFieldType.Property,
                Path = new PropertyPathInfo((Expression<Func<BnkStatement, string>>)(u => u.Account.Master.Code)),
                RowType = StructureRowType.SingleRow,
                IsMandatory = true,
                IsIncluded = true
            });
            dbxStructBNK1.Fields.Add(new StructureRowField()
            {
                Order = 2,
                FieldType = StructureFieldType.Property,
                Path = new PropertyPathInfo((Expression<Func<BnkStatement, string>>)(u => u.StatementTp.Code)),
                RowType = StructureRowType.SingleRow,
                IsMandatory = true,
                IsIncluded = true
            });
            dbxStructBNK1.Fields.Add(new StructureRowField()
            {
                Order = 3,
                FieldType = StructureFieldType.Property,
                Path = new PropertyPathInfo((Expression<Func<BnkStatement, DateTime>>)(u => u.TrnDate)),
                RowType = StructureRowType.SingleRow,
                IsMandatory = true,
                IsIncluded = true
            });
            dbxStructBNK1.Fields.Add(new StructureRowField()
            {
                Order = 4,
                FieldType = StructureFieldType.Property,
                Path = new PropertyPathInfo((Expression<Func<BnkStatement, DateTime>>)(u => u.ValueDate)),
                RowType = StructureRowType.SingleRow,
                IsMandatory = true,
                IsIncluded = true
            });
            dbxStructBNK1.Fields.Add(new StructureRowField()
            {
                Order = 5,
                FieldType = StructureFieldType.Property,
                Path = new PropertyPathInfo((Expression<Func<BnkStatement, decimal>>)(u => u.Amount)),
                RowType = StructureRowType.SingleRow,
                IsMandatory = true,
                IsIncluded = true
            });
            // Decimal and bool properties get lambdas typed to match, just as the string and
            // DateTime fields do.
            dbxStructBNK1.Fields.Add(new StructureRowField()
            {
                Order = 6,
                FieldType = StructureFieldType.Property,
                Path = new PropertyPathInfo((Expression<Func<BnkStatement, bool>>)(u => u.IsDebit)),
                RowType = StructureRowType.SingleRow,
                IsMandatory = true,
                IsIncluded = true
            });
            // Description is optional and excluded, while ChequeNB below is optional but included.
            dbxStructBNK1.Fields.Add(new StructureRowField()
            {
                Order = 7,
                FieldType = StructureFieldType.Property,
                Path = new PropertyPathInfo((Expression<Func<BnkStatement, string>>)(u => u.Description)),
                RowType = StructureRowType.SingleRow,
                IsMandatory = false,
                IsIncluded = false
            });
            dbxStructBNK1.Fields.Add(new StructureRowField()
            {
                Order = 8,
                FieldType = StructureFieldType.Property,
                Path = new PropertyPathInfo((Expression<Func<BnkStatement, string>>)(u => u.ChequeNB)),
                RowType = StructureRowType.SingleRow,
                IsMandatory = false,
                IsIncluded = true
            });

            // Both structures are passed in one list so a single repository call stores them
            // together.
            List<Structure> structList = new List<Structure> { dbxStructUSR1, dbxStructBNK1 };
            dbxStructRepo.Update(structList);

        }
        
        /// Method to populate rejects
        public static void PouplateRejects(IList<IncomingFile> importFiles)
        {

            // A null list is rejected before any repository is resolved or queried.
            if (importFiles == null)
            {
                throw new ArgumentNullException("importFiles");
            }

            IRepository<ImportReject, long> rejectRepo = IocContainer.Get<IRepository<ImportReject, long>>();
            // Selects the first file whose import structure targets User; the cast to FileBase is
            // what exposes ImportStructure and, further down, FileStore.
            IncomingFile userFile = importFiles.FirstOrDefault<IncomingFile>((Func<IncomingFile, bool>)(f => ((FileBase)f).ImportStructure.EntityType == typeof(User)));
            
            IQueryable<Structure> rejectStructQry = IocContainer.Get<IRepository<Structure, long>>().Queryable;
            // The structure is found by its code in the repository query, so this depends on
            // PopulateStructures having stored STRCT_USR1; FirstOrDefault yields null if it is
            // absent.
            Structure usedStruct = rejectStructQry.FirstOrDefault<Structure>((Expression<Func<Structure, bool>>)(s => s.Code == "STRCT_USR1"));

            ImportReject rejectss = new ImportReject()
            {
                IncomingFile = userFile,
                LineNumber = 1L,
                Start = 0L,
                Length = ((FileBase)userFile).FileStore.FileSize,
                State = RejectState.New,
                UsedStructure = usedStruct,
                UsedStructRev = 0,
                FixedData = Encoding.UTF8.GetString(((FileBase)userFile).FileStore.GetContentPrepared())
            };
            // A single reason spans the same range as the reject, copying its Length, and uses the
            // UnknownError code.
            ImportRejectReason importRejectReason = new ImportRejectReason()
            {
                Description = "Total failure",
                ReasonCode = ImportErrorCode.UnknownError,
                Start = 0L,
                Length = rejectss.Length,
                PropertyName = "User"
            };
            // The reason is attached before Update, so the reject already carries it when it is
            // passed to the repository.
            rejectss.Reasons.Add(importRejectReason);
            rejectRepo.Update(rejectss);

        }

        /// <summary>
        /// Reads a JSON file of objects of the given type from the folder of the type's assembly
        /// and saves each object through RepositoryHelper.
        /// </summary>
        private static void ImportJSON(Type type, string fileName)
        {
            Uri uri = new Uri(type.Assembly.CodeBase);
            byte[] content;
            long fileSize;
            Utils.ReadFromFile(
                Path.GetDirectoryName(uri.LocalPath) + "\\" + fileName, out content, out fileSize);
            // The file bytes are decoded as UTF-8 before JSON parsing.
            string str = Encoding.UTF8.GetString(content);
            // GetContainerCollection(type) picks the parsed collection for the type. The cast to
            // List<object> throws InvalidCastException if the result is any other type, and each
            // element is saved or updated under the same type.
            foreach (object obj in (List<object>)str.ParseJSON(null, null).GetContainerCollection(type))
                RepositoryHelper.SaveOrUpdateImpl(type, obj);
        }
        
        /// <summary> Populate Import files </summary>
        private static List<IncomingFile> PopulateImportFiles(AttachmentType usrTyp)
        {
            List<IncomingFile> incomingFileList = new List<IncomingFile>();

            return incomingFileList;
        }


        #endregion
    }
}
