/*
 * Enums for request kind, response format and output format; the first member of each has the
 * value 0.
 */
using Ion.Framework.Http;

namespace Ion.Services.Web
{
    public enum RequestType { action, selection, configuration }
    /// <summary>
    /// Members are matched by name, and the order fixes their numeric values.
    /// </summary>
    public enum ResponseFormat { textxml, multipartevent, multipartmjpeg, imagejpeg, compressedxml, compressedfile, compressedinmemfile, filexml, textplain, persisttextxml, persisttextplain, binaryfile, soapxml, binarymem, xmlmem, noresponse, multipartxml, options, httperror,
        // Members other files name.
        None, xml }
    public enum ResquestOutputFormat { text, xml, binary, noformat }
}
