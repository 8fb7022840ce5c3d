using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using BRADEREX.Administration.Web;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Envers;
using MiroLin.Tools;
using MiroLin.Web.ViewModels;

namespace BRADEREX.Administration.Web.Models.ExportImport
{
  [DisplayEntityName("EntityName_EntityFileLink", typeof(MiroLin.Tech.BL.SR))]
  public class EntityFileLinkVM : EntityFileLink, IViewModel<EntityFileLink>
  {
    public string EntityName { get; set; }

    [Display(Name = "FileData", ResourceType = typeof(SR))]
    public string FileData { get; set; }

    [Display(Name = "RejectData", ResourceType = typeof(SR))]
    public string RejectData { get; set; }

    /// <summary>
    /// Структура загрузки, в которой был детектирован данный EntityFileLink
    /// </summary>
    public Structure UsedStructure { get; set; }

    public string FieldValues { get; set; }

    /// <summary>
    /// Copies the link's stored fields, then fills the display name, the source line slice, any
    /// reject text and the parsed field values for the card.
    /// </summary>
    public void Initialize(IEntity entity)
    {
      if (entity == null)
        throw new ArgumentNullException(nameof(entity));

      EntityFileLink entityFileLink = (EntityFileLink)entity;
      Id = entityFileLink.Id;
      Ver = entityFileLink.Ver;
      ClassId = entityFileLink.ClassId;
      EntityId = entityFileLink.EntityId;
      File = entityFileLink.File;
      UsedStructure = entityFileLink.UsedStructure;
      UsedStructRev = entityFileLink.UsedStructRev;
      Reject = entityFileLink.Reject;
      LineNumber = entityFileLink.LineNumber;
      Start = entityFileLink.Start;
      Length = entityFileLink.Length;
      DenormalizedMetadata = entityFileLink.DenormalizedMetadata;
      EntityVer = entityFileLink.EntityVer;
      Run = entityFileLink.Run;

      // An unknown class id leaves EntityName null instead of failing.
      Type type = ClassesByIdRegistry.GetTypeById(ClassId);
      if (type != null)
      {
        EntityName = LocalizationHelper.GetEntityCaption(type);
      }

      string contentAsString = string.Empty;
      FileBase fileBase = File;
      AttachedFileStore fileStore = fileBase?.FileStore;
      if (fileStore != null)
      {
        //тут формируем данные для FileData и RejectData.
        //В RejectData попадет содержимое строки с ошибочными данными.
        //А в FileData - строка файла с elf-Link'ом. При этом если есть и reject и файл сразу, то отображаем/парсим reject.
        string line = string.Empty;
        // The file is decoded as its import read it (UTF-8: this version's structures name no encoding).
        System.Text.Encoding encoding = System.Text.Encoding.UTF8;

        using (System.IO.TextReader tr = new System.IO.StreamReader(new System.IO.MemoryStream(fileStore.GetContentPrepared()), encoding))
        {
          // Reads lines up to LineNumber; line keeps the last one read, so LineNumber 3 yields the
          // third line. A zero LineNumber or a shorter file leaves no usable line.
          for (int i = 0; line != null && i < LineNumber; i++)
          {
            line = tr.ReadLine();
          }
        }

        // The slice is taken only when it fits the line: Start 5 and Length 10 need at least 15
        // characters, otherwise FileData stays null.
        if (line != null && line.Length >= Start + Length)
        {
          FileData = line.Substring((int)Start, (int)Length);
          contentAsString = FileData;
        }
      }

      // Reject text takes precedence over the file slice as the content to parse, as the comment
      // above says.
      if (Reject != null)
      {
        RejectData = Reject.FixedData;
        contentAsString = RejectData;
      }

      // Parsing is skipped when the file has no structure or there is no content to parse.
      if (fileBase?.ImportStructure == null
        || string.IsNullOrEmpty(contentAsString))
      {
        return;
      }

      // Parses with the structure revision that was in use when the link was made, not the current
      // one.
      Structure structure = AuditHelper.GetAuditedEntity<Structure, long>(UsedStructure.Id, UsedStructRev);
      // This version's engine reads a line as the values of the structure's fields in their order, separated by ';'
      // (RejectsReimportHelper): the values are kept by the fields' paths.
      using (EngineConfigurator engine = new EngineConfigurator(structure))
      {
        var fields = engine.GetProcessedStruct();
        var values = RejectsReimportHelper.GetLineValues(contentAsString);
        var fieldValues = new Dictionary<string, string>();
        for (int i = 0; i < fields.Count && i < values.Length; i++)
          fieldValues[fields[i].Path] = values[i];
        FieldValues = JSON.SerializeObject(fieldValues);
      }
    }

    /// <summary>
    /// Mirror of Initialize: writes the stored fields back onto the given entity; display-only
    /// fields are not written.
    /// </summary>
    private void MapTo(IEntity entity)
    {
      EntityFileLink entityFileLink = (EntityFileLink)entity;
      entityFileLink.Id = Id;
      entityFileLink.Ver = Ver;
      entityFileLink.ClassId = ClassId;
      entityFileLink.EntityId = EntityId;
      entityFileLink.File = File;
      entityFileLink.UsedStructure = UsedStructure;
      entityFileLink.UsedStructRev = UsedStructRev;
      entityFileLink.Reject = Reject;
      entityFileLink.LineNumber = LineNumber;
      entityFileLink.Start = Start;
      entityFileLink.Length = Length;
      entityFileLink.DenormalizedMetadata = DenormalizedMetadata;
      entityFileLink.EntityVer = EntityVer;
      entityFileLink.Run = Run;
    }

    public void MapToModel()
    {
      MapTo(Owner);
    }

    /// <summary>
    /// Default and WithExtenders start as true.
    /// </summary>
    public bool Default { get; set; } = true;

    public bool WithExtenders { get; set; } = true;

    public bool UseVMValidationOnModelBind { get; set; }

    public IEntity Owner { get; set; }
  }
}
