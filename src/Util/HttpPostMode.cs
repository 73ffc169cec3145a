/*
 * Declares four POST body modes, and its comment says Raw sends application/octet-stream.
 */
using System;
using System.Security.Cryptography;
using System.Web;

namespace Campaign.Util
{
    public enum HttpPostMode
    {
        UrlEncoded,
        MultiPart,
        Xml,

        /// <summary>
        /// Content-Type: application/octet-stream
        /// </summary>
        Raw,
    }

}
