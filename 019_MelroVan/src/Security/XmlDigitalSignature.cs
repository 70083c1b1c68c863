/*
 * Signs an XML document with an enveloped signature and checks such signatures, using the RSA key
 * from an ISecurityKeyProvider. The constructor parses the whole stream, from position zero, into
 * a document kept for the object's lifetime. SignXml adds a Signature element to that same
 * document, so signing twice on one instance appends a second signature. ValidateXml checks the
 * first Signature element it finds against the given key.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Security.Cryptography.Xml;
using System.IO;
using MelroVan.Security;

namespace MelroVan.Security
{
    /// <summary>
    /// Xml Signature Helper
    /// </summary>
    public class XmlDigitalSignature
    {
        XmlDocument _doc;

        /// <summary>
        /// XmlDigitalSignature Constructor
        /// </summary>
        /// <param name="xml"></param>
        public XmlDigitalSignature(Stream xml)
        {
            _doc = new XmlDocument();
            _doc.XmlResolver = null;
            // Rewinding first means a stream that was just written can be passed without resetting
            // it, but the stream must be seekable.
            xml.Position = 0;
            _doc.Load(xml);
        }

        /// <summary>
        /// Sign Xml Document
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string SignXml(ISecurityKeyProvider key)
        {
            if (!key.HasPrivateKey) throw new MelroVanException("Could not find private key!");
            _doc.PreserveWhitespace = false;
            SignedXml signedXml = new SignedXml(_doc);
            signedXml.SigningKey = key.RSA;

            Reference reference = new Reference();
            // An empty Uri refers to the whole document; the enveloped transform leaves the
            // Signature element out of the digest, so the signature can sit inside the content it
            // signs.
            reference.Uri = "";
            XmlDsigEnvelopedSignatureTransform enveloped = new XmlDsigEnvelopedSignatureTransform();
            reference.AddTransform(enveloped);
            signedXml.AddReference(reference);
            // The KeyInfo is left empty, so the signature carries no key and ValidateXml must be
            // given the key to check with.
            KeyInfo keyInfo = new KeyInfo();

            signedXml.KeyInfo = keyInfo;
            signedXml.ComputeSignature();

            XmlElement xmlDigitalSignature = signedXml.GetXml();
            _doc.DocumentElement.AppendChild(_doc.ImportNode(xmlDigitalSignature, true));
            // The XML declaration is dropped from the returned text; it is not part of the signed
            // element content.
            if (_doc.FirstChild is XmlDeclaration)
            {
                _doc.RemoveChild(_doc.FirstChild);
            }

            return _doc.OuterXml;
        }

        /// <summary>
        /// Get XmlDocument Object From The Specified XML String
        /// </summary>
        public XmlDocument Document
        {
            get { return _doc; }
        }

        /// <summary>
        /// Validate Signature
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool ValidateXml(ISecurityKeyProvider key)
        {
            SignedXml signedXml = new SignedXml(_doc);
            // Finds elements named Signature anywhere in the document; without one, validation
            // returns false rather than throwing.
            XmlNodeList nodeList = _doc.GetElementsByTagName("Signature");
            if (nodeList == null || nodeList.Count == 0) return false;
            signedXml.LoadXml((XmlElement)nodeList[0]);
            return signedXml.CheckSignature(key.RSA);
        }

        /// <summary>
        /// Return true if the xml file has signature used to check the signature
        /// </summary>
        public bool HasSignature
        {
            get 
            {
                XmlNodeList nodeList = _doc.GetElementsByTagName("Signature");
                return (nodeList.Count > 0);
            }
        }
    }
}
