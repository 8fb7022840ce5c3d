/*
 * Parses the service's CSDL metadata, held in the Edmx string, into an IEdmModel once per process
 * and gives that same model to every caller through GetInstance. LoadModelFromString reads the
 * text through an XmlReader and runs CsdlReader with semantic validation. Any parse errors are
 * joined into a single InvalidOperationException.
 */
namespace AlreDor.BL.ODataService.Default
{
    /// <summary>
    /// There are no comments for Container in the schema.
    /// </summary>
    /// <KeyProperties>
    /// </KeyProperties>
    public partial class Container : global::Microsoft.OData.Client.DataServiceContext
    {
        /// <remarks/>
        private abstract partial class GeneratedEdmModel
        {
            /// <summary>
            /// Initialized once, when the type is first used; if parsing throws, the runtime wraps
            /// the error in a TypeInitializationException, and every later access to the class
            /// fails the same way.
            /// </summary>
            [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
            private static global::Microsoft.OData.Edm.IEdmModel ParsedModel = LoadModelFromString();
			[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
            public static global::Microsoft.OData.Edm.IEdmModel GetInstance()
            {
                return ParsedModel;
            }
			[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
            private static global::Microsoft.OData.Edm.IEdmModel LoadModelFromString()
            {
                // The reader sits over an in-memory StringReader and is disposed in the finally
                // block, whether parsing succeeds or throws.
                global::System.Xml.XmlReader reader = CreateXmlReader(Edmx);
                try
                {
                    global::System.Collections.Generic.IEnumerable<global::Microsoft.OData.Edm.Validation.EdmError> errors;
                    global::Microsoft.OData.Edm.IEdmModel edmModel;
                    // Semantic validation is on, so text that is well-formed XML but describes an
                    // invalid model still fails here and never reaches callers.
                    if (!global::Microsoft.OData.Edm.Csdl.CsdlReader.TryParse(reader, /*validateSemantics*/ true, out edmModel, out errors))
                    {
                        global::System.Text.StringBuilder errorMessages = new global::System.Text.StringBuilder();
                        // Messages are joined with a trailing separator, so errors "A" and "B"
                        // give "A; B; ".
                        foreach (global::Microsoft.OData.Edm.Validation.EdmError error in errors)
                        {
                            errorMessages.Append(error.ErrorMessage);
                            errorMessages.Append("; ");
                        }

                        throw new global::System.InvalidOperationException(errorMessages.ToString());
                    }

                    return edmModel;
                }
                finally
                {
                    ((global::System.IDisposable)(reader)).Dispose();
                }
            }
            [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
            private static global::System.Xml.XmlReader CreateXmlReader(string edmxToParse)
            {
                return global::System.Xml.XmlReader.Create(new global::System.IO.StringReader(edmxToParse));
            }
        }
    }
}
