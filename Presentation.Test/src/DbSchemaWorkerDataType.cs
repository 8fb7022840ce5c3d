/*
 * Lists the database setup actions: recreating test, empty or UI test databases, and creating or
 * updating the schema.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
namespace Presentation.Test
{
    public enum DbSchemaWorkerDataType
    {
        ReCreateTestDB,
        ReCreateEmptyDB,
        ReCreateUITestDB,
        CreateSchema,
        UpdateSchema
    }
}
