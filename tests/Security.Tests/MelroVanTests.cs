/*
 * Exercises the MelroVan library through its public entry points. It covers expression evaluation
 * and path writes over a VariableContainer, with change events and restore points. It also covers
 * a tokenizer built from an ordered detector chain, type prediction from strings, XML signing with
 * keys from SecurityKeyFactory, licence demands, and helpers for conversion, copying, guarded
 * loops and console output. The private helpers supply shared input: orders builds the variable
 * set, tokenize the detector chain, and doc and selfSigned the documents and certificate for the
 * signature test. Global state touched by a test, the licence provider registry and Console.Out,
 * is put back in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Text;
using MelroVan;
using MelroVan.License;
using MelroVan.Security;
using MelroVan.StringUtility;
using MelroVan.StringUtility.Tokenizer;
using MelroVan.StringUtility.Tokenizer.Detectors;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Both types are marked Serializable so that an order and its customer can be copied and
    /// round-tripped through ObjectSerializer in the helpers test.
    /// </summary>
    [Serializable]
    public class MvCustomer
    {
        public string Name { get; set; }
    }

    [Serializable]
    public class MvOrder
    {
        public int ProductID { get; set; }
        public string Name { get; set; }
        public MvCustomer Customer { get; set; }
        /// <summary>
        /// With prefix "Tea:", Name "Tea" and ProductID 22 this returns "Tea:Tea#22", the value the
        /// variable test expects from a call made through the container.
        /// </summary>
        public string Describe(string prefix) { return prefix + Name + "#" + ProductID; }
    }

    public class MelroVanTests
    {
        /// <summary>
        /// The container holds four variables: the order as "me", the Math type registered as a
        /// Type value so its static methods can be called, "limit" set to 30, and "nobody", a null
        /// typed as MvCustomer. The order is handed out so a test can see path writes land on the
        /// very object.
        /// </summary>
        private static VariableContainer orders(out MvOrder order)
        {
            order = new MvOrder { ProductID = 22, Name = "Tea", Customer = new MvCustomer { Name = "Ann" } };
            VariableContainer vc = new VariableContainer();
            vc.RegisterVariable("me", new VariableData(order, typeof(MvOrder)));
            vc.RegisterVariable("Math", new VariableData(typeof(Math), typeof(Type)));
            vc.RegisterVariable("limit", new VariableData(30));
            vc.RegisterVariable("nobody", new VariableData(null, typeof(MvCustomer)));
            return vc;
        }

        [Fact]
        public void ExpEvalComputesFiltersPathsAndCalls()
        {
            VariableContainer vc = orders(out _);
            ExpEval ev = ExpEval.Default;
            // The test expects a bare member name to resolve against the registered order, here
            // ProductID 22.
            Assert.Equal(true, ev.Compute(vc, "ProductID=22"));
            Assert.Equal(true, ev.Compute(vc, "me.ProductID >= 20 and me.Customer.Name = 'Ann'"));
            // Traced: me.Name == "Tea" is true, so not gives false; limit < 10 is 30 < 10, also
            // false; false || false is false.
            Assert.Equal(false, ev.Compute(vc, "not (me.Name == \"Tea\") || limit < 10"));
            // nobody = null is already true, so the right side, which throws when evaluated alone
            // (see below), must not be evaluated.
            Assert.Equal(true, ev.Compute(vc, "nobody = null or nobody.Name = 'x'"));
            // The left side is false, so && skips the null dereference on the right.
            Assert.Equal(false, ev.Compute(vc, "nobody <> null && nobody.Name = 'x'"));
            // Math.Max(22, 30) returns 30.
            Assert.Equal(30, ev.Compute(vc, "Math.Max(me.ProductID, limit)"));
            Assert.Equal("Tea", ev.Compute(vc, "me.Name"));
            Assert.Equal(true, ev.Compute(vc, "me.Name.StartsWith('T') and -1 < 0"));
            // An unknown member, a member read through a null variable and an unbalanced
            // parenthesis are each expected to raise MelroVanException rather than yield a value.
            Assert.Throws<MelroVanException>(() => ev.Compute(vc, "me.Nope = 1"));
            Assert.Throws<MelroVanException>(() => ev.Compute(vc, "nobody.Name = 'x'"));
            Assert.Throws<MelroVanException>(() => ev.Compute(vc, "me.ProductID = 22 )"));
        }

        [Fact]
        public void VariableContainerSetsPathsRaisesAndRestores()
        {
            MvOrder order;
            VariableContainer vc = orders(out order);
            List<VariableDataChangedEventArgs> seen = new List<VariableDataChangedEventArgs>();
            vc.ValueChanged += (s, e) => seen.Add(e);
            IVariableInternalExtension ext = vc;

            // Assigning through the indexer raises ValueChanged with the old value 30 and the new
            // value 40.
            vc["limit"] = 40;
            Assert.Equal(40, vc.GetVariableValue("limit"));
            Assert.Equal("limit", seen[0].Name);
            Assert.Equal(30, seen[0].OldValue);
            Assert.Equal(40, seen[0].NewValue);

            // The path write reaches the same MvOrder instance orders handed out, and the event
            // names the root variable "me", not the path.
            ext.SetVariableValue("me", "Customer.Name", "Bob");
            Assert.Equal("Bob", order.Customer.Name);
            Assert.Equal("me", seen[1].Name);
            Assert.Equal("Tea:Tea#22", ext.CallMethod("me.Describe('Tea:')"));
            Assert.Throws<MelroVanException>(() => ext.SetVariableValue("me", "Missing", 1));

            // The restore point holds limit at 40, so setting it to 50 and restoring gives back
            // 40.
            RestorePoint point = vc.Backup("before");
            vc["limit"] = 50;
            vc.RestoreTo(point);
            Assert.Equal(40, vc["limit"]);
            Assert.Equal("Bob", ((MvOrder)vc["me"]).Customer.Name);

            VariableContainer other = new VariableContainer();
            other.RegisterVariable("limit", new VariableData(1));
            other.RegisterVariable("extra", new VariableData(2));
            vc["limit"] = 7;
            // A restore point from a container with a different variable set (it has "extra") is
            // refused, and limit stays 7, so nothing from it is applied before the refusal.
            Assert.Throws<MelroVanException>(() => vc.RestoreTo(other.Backup("x")));
            Assert.Equal(7, vc["limit"]);
            vc.Remove("limit");
            Assert.False(vc.Exists("limit"));
        }

        /// <summary>
        /// Detectors are added in order, and the test below depends on this chain. The "endif"
        /// known word is expected to take "END IF" as one Keyword token, and a trailing EOF
        /// detector marks the end of input.
        /// </summary>
        private static StringToken[] tokenize(string text)
        {
            StringTokenizerBuilder b = new StringTokenizerBuilder(text);
            b.AddTokenDetector(new QuotedStringDetector(true));
            b.AddTokenDetector(new WhiteSpaceDetector());
            b.AddTokenDetector(new EndOfLineDetector());
            b.AddTokenDetector(new KnwonWordDetector("endif", true, false, false));
            b.AddTokenDetector(new NumberDetector());
            b.AddTokenDetector(new LatinWordDetector());
            b.AddTokenDetector(new SymbolDetector());
            b.AddTokenDetector(new EndOfFileDetector());
            b.AddTokenDetector("other", new GeneralCharDetector());
            return b.BuildTokenizer().Tokenize();
        }

        [Fact]
        public void TokenizerCutsFiltersAndConcatenates()
        {
            // The input mixes a quoted string with doubled quotes inside, a number, a CRLF line
            // break, a two-word keyword, an underscore identifier and a lone symbol.
            StringToken[] all = tokenize("name = \"a \"\"b\"\" c\" + 12.5\r\nEND IF x_1 ~");
            Assert.Equal(DetectorType.EOF, all[all.Length - 1].DetectorType);
            // FilterEmpty is expected to drop whitespace, line-end and EOF tokens, leaving the
            // eight values listed.
            StringToken[] words = StringToken.FilterEmpty(all);
            // The quoted token's value loses its outer quotes but keeps the doubled inner quotes
            // as written.
            Assert.Equal(new[] { "name", "=", "a \"\"b\"\" c", "+", "12.5", "END IF", "x_1", "~" },
                Array.ConvertAll(words, t => t.Value));
            Assert.Equal(DetectorType.QuotedString, words[2].DetectorType);
            Assert.Equal(DetectorType.Keyword, words[5].DetectorType);
            Assert.Equal(2, words[5].Line);
            Assert.Equal(1, words[5].Column);
            // The end index is exclusive: tokens 1 to 3 are "=", the quoted string and "+", joined
            // with no spaces, and the quoted token gets its outer quotes back.
            Assert.Equal("=\"a \"\"b\"\" c\"+", StringToken.Concat(words, 1, 4));
            // Joining every token, whitespace and line break included, rebuilds the input exactly.
            Assert.Equal("name = \"a \"\"b\"\" c\" + 12.5\r\nEND IF x_1 ~", StringToken.Concat(all));
            // Filter removes tokens of the listed kinds, so "=", "+" and "~" (symbols), the quoted
            // string and "END IF" go, leaving "name", "12.5" and "x_1".
            Assert.Equal(new[] { "name", "12.5", "x_1" },
                Array.ConvertAll(StringToken.Filter(words, DetectorType.Symbol, DetectorType.QuotedString, DetectorType.Keyword), t => t.Value));
            // A builder with no detectors cannot build a tokenizer.
            Assert.Throws<MelroVanException>(() => new StringTokenizerBuilder("x").BuildTokenizer());
            // An unclosed quote is expected to run to the end of the text, giving "ab".
            Assert.Equal(new[] { "x", "ab" }, Array.ConvertAll(StringToken.FilterEmpty(tokenize("x \"ab")), t => t.Value));
            Assert.Equal("", tokenize("\"")[0].Value);
        }

        [Fact]
        public void JoinPutsTheSeparatorBeforeTheLastToken()
        {
            StringToken[] words = StringToken.FilterEmpty(tokenize("a b c"));
            Assert.Equal("a,b,c", StringToken.Join(",", words));
        }

        [Fact]
        public void StringTypePredictorPicksTheNarrowestType()
        {
            // 100 fits a short; 40000 exceeds short's 32767, so int; 3000000000 exceeds int's
            // 2147483647, so long.
            Assert.Equal(typeof(short), StringTypePredictor.GetType("100"));
            Assert.Equal(typeof(int), StringTypePredictor.GetType("40000"));
            Assert.Equal(typeof(long), StringTypePredictor.GetType("3000000000"));
            Assert.Equal(typeof(double), StringTypePredictor.GetType("1.5"));
            Assert.Equal(typeof(bool), StringTypePredictor.GetType("true"));
            Type type;
            object value;
            // The out overload reports success and yields the parsed value, here "1,000" read with
            // its group separator as short 1000.
            Assert.True(StringTypePredictor.GetType("1,000", out type, out value));
            Assert.Equal((short)1000, value);
            Assert.Equal(typeof(string), StringTypePredictor.GetType("abc"));
            Assert.Throws<MelroVanException>(() => StringTypePredictor.GetType(null));
        }

        /// <summary>
        /// The XML text is wrapped as a UTF-8 byte stream, the form XmlDigitalSignature is built
        /// from.
        /// </summary>
        private static XmlDigitalSignature doc(string xml)
        {
            return new XmlDigitalSignature(new MemoryStream(Encoding.UTF8.GetBytes(xml)));
        }

        /// <summary>
        /// Mono has neither CertificateRequest nor a pfx export, so its own Mono.Security builds the
        /// self-signed test certificate and its pfx. Mono's pfx reader drops a private key one of whose
        /// parts starts with a zero byte, so the key is drawn again until none does.
        /// </summary>
        private static byte[] selfSigned(string pw, out byte[] cer)
        {
            RSA key;
            RSAParameters p;
            do
            {
                // A fresh 1024-bit key is made on each pass; exporting with true includes the
                // private parts the loop condition tests.
                key = new RSACryptoServiceProvider(1024);
                p = key.ExportParameters(true);
            } while (p.D[0] == 0 || p.DP[0] == 0 || p.DQ[0] == 0 || p.InverseQ[0] == 0);
            // Mono.Security is loaded by its full name and driven through reflection, so this file
            // needs no compile-time reference to it.
            Assembly ms = Assembly.Load("Mono.Security, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756");
            Type bt = ms.GetType("Mono.Security.X509.X509CertificateBuilder", true);
            // The constructor argument 3 asks for an X.509 version 3 certificate.
            object b = Activator.CreateInstance(bt, (byte)3);
            // set assigns a named builder property by reflection, for example SubjectPublicKey to
            // the key drawn above.
            Action<string, object> set = (n, v) => bt.GetProperty(n).SetValue(b, v, null);
            set("SerialNumber", new byte[] { 1, 2, 3 });
            set("IssuerName", "CN=MelroVan Test");
            set("SubjectName", "CN=MelroVan Test");
            set("NotBefore", DateTime.Now.AddDays(-1));
            set("NotAfter", DateTime.Now.AddDays(1));
            set("SubjectPublicKey", key);
            set("Hash", "SHA256");
            // Sign returns the encoded certificate, which the caller writes to the .cer file.
            cer = (byte[])bt.GetMethod("Sign", new[] { typeof(RSA) }).Invoke(b, new object[] { key });
            Type ct = ms.GetType("Mono.Security.X509.X509Certificate", true);
            Type pt = ms.GetType("Mono.Security.X509.PKCS12", true);
            // The PKCS12 object gets the password, the certificate and the key as a shrouded key
            // bag, and GetBytes then yields the pfx bytes.
            object p12 = Activator.CreateInstance(pt);
            pt.GetProperty("Password").SetValue(p12, pw, null);
            pt.GetMethod("AddCertificate", new[] { ct }).Invoke(p12, new[] { Activator.CreateInstance(ct, cer) });
            pt.GetMethod("AddPkcs8ShroudedKeyBag", new[] { typeof(AsymmetricAlgorithm) }).Invoke(p12, new object[] { key });
            return (byte[])pt.GetMethod("GetBytes").Invoke(p12, null);
        }

        [Fact]
        public void XmlSignatureSignsAndVerifiesWithFactoryKeys()
        {
            // A directory with a unique name per run keeps key and certificate files apart, and
            // finally deletes it with everything inside.
            string dir = Path.Combine(Path.GetTempPath(), "mv" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(1024);
                string snk = Path.Combine(dir, "test.snk");
                // ExportCspBlob(true) writes a blob with the private key to test.snk;
                // CreateByFile, given a null password, is expected to read it as a full pair.
                File.WriteAllBytes(snk, rsa.ExportCspBlob(true));
                ISecurityKeyProvider pair = SecurityKeyFactory.CreateByFile(snk, null);
                Assert.True(pair.HasPrivateKey);

                string signed = doc("<?xml version=\"1.0\"?><Order><Name>Tea</Name></Order>").SignXml(pair);
                // The signed output no longer carries the XML declaration.
                Assert.DoesNotContain("<?xml", signed);
                XmlDigitalSignature check = doc(signed);
                Assert.True(check.HasSignature);
                Assert.True(check.ValidateXml(pair));
                // A provider made from the public-only blob verifies a signature made with the
                // pair but reports no private key.
                ISecurityKeyProvider pub = SecurityKeyFactory.CreateBySnk(rsa.ExportCspBlob(false));
                Assert.False(pub.HasPrivateKey);
                Assert.True(check.ValidateXml(pub));
                // Changing one element's text breaks validation; an unsigned document validates
                // false rather than throwing; signing with a public-only key throws.
                Assert.False(doc(signed.Replace(">Tea<", ">Coffee<")).ValidateXml(pub));
                Assert.False(doc("<Order/>").ValidateXml(pub));
                Assert.Throws<MelroVanException>(() => doc("<a/>").SignXml(pub));

                // xunit's own assembly file gives a provider with no private key, and a signature
                // from the test key does not validate against it.
                ISecurityKeyProvider asm = SecurityKeyFactory.CreateByFile(typeof(Assert).Assembly.Location, null);
                Assert.False(asm.HasPrivateKey);
                Assert.False(doc(signed).ValidateXml(asm));
                Assert.Throws<SecurityKeyException>(() => SecurityKeyFactory.CreateByAssembly(typeof(MelroVanTests).Assembly));
                // A path to a file that was never written is expected to raise
                // SecurityKeyException.
                Assert.Throws<SecurityKeyException>(() => SecurityKeyFactory.CreateByFile(Path.Combine(dir, "key.txt"), null));

                byte[] cerBytes;
                // The pfx is written with an upper-case extension, which the test expects
                // CreateByFile to accept when given the password.
                File.WriteAllBytes(Path.Combine(dir, "test.PFX"), selfSigned("pw", out cerBytes));
                File.WriteAllBytes(Path.Combine(dir, "test.cer"), cerBytes);
                ISecurityKeyProvider pfx = SecurityKeyFactory.CreateByFile(Path.Combine(dir, "test.PFX"), "pw");
                Assert.True(pfx.HasPrivateKey);
                string byCert = doc("<Data>1</Data>").SignXml(pfx);
                ISecurityKeyProvider cer = SecurityKeyFactory.CreateByFile(Path.Combine(dir, "test.cer"), null);
                Assert.False(cer.HasPrivateKey);
                // The certificate alone verifies what its pfx signed, while the unrelated snk
                // public key does not.
                Assert.True(doc(byCert).ValidateXml(cer));
                Assert.False(doc(byCert).ValidateXml(pub));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void LicenceCheckRefusesWithoutALicence()
        {
            UserLicense.Initialize();
            // CreatePermission on a Demand attribute is where the licence check runs, so each call
            // below triggers the check.
            LicensedLibraryAttribute demand = new LicensedLibraryAttribute(SecurityAction.Demand);
            // The test's own unsigned assembly is the first on the stack that no licence lists.
            LicenseInitializationException ex = Assert.Throws<LicenseInitializationException>(() => demand.CreatePermission());
            Assert.StartsWith("Invalid license file for: Security.Tests,", ex.Message);

            // With the file provider registered for them, no licence file is found to read.
            List<Assembly> runner = new List<Assembly>();
            // Only assemblies for which Register returns true are remembered, so the finally block
            // removes just the registrations this test added.
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                if (a.GetName().Name.StartsWith("xunit") && UserLicense.LicenseProviderRegistry.Register(a, new FileBasedLicenseProvider()))
                    runner.Add(a);
            try
            {
                ex = Assert.Throws<LicenseInitializationException>(() => demand.CreatePermission());
                // The provider's file read fails, and the exception wraps that IOException as its
                // inner exception.
                Assert.Equal("License load error.", ex.Message);
                Assert.IsAssignableFrom<IOException>(ex.InnerException);
                Assert.Throws<LicenseInitializationException>(() => new FileBasedLicenseProvider().ReadLicense());
            }
            finally
            {
                // Removing the registrations restores the registry other tests see.
                foreach (Assembly a in runner)
                    UserLicense.LicenseProviderRegistry.Remove(a);
            }
        }

        [Fact]
        public void HelpersConvertCopyLoopAndWrite()
        {
            // ChangeType parses "22" to int 22 and turns a Guid into its ToString text; null to
            // int throws InvalidCastException, and DBNull becomes an empty string.
            Assert.Equal(22, ConvertHelper.ChangeType("22", typeof(int)));
            Guid g = Guid.NewGuid();
            Assert.Equal(g.ToString(), ConvertHelper.ChangeType(g, typeof(string)));
            Assert.Throws<InvalidCastException>(() => ConvertHelper.ChangeType(null, typeof(int)));
            Assert.Equal(string.Empty, ConvertHelper.ToString(DBNull.Value));

            MvOrder order = new MvOrder { ProductID = 3, Customer = new MvCustomer { Name = "Ann" } };
            // Copy makes a deep copy, so the nested customer is a new object; the ToArray and
            // FromArray round trip keeps its name.
            MvOrder copy = (MvOrder)ObjectSerializer.Copy(order);
            Assert.NotSame(order.Customer, copy.Customer);
            Assert.Equal("Ann", ((MvOrder)ObjectSerializer.FromArray(ObjectSerializer.ToArray(order))).Customer.Name);

            List<int> list = new List<int> { 1, 2, 3, 4, 5, 6 };
            // The handler removes even items and flags them, and ends the loop at 5. Removing 2
            // and 4 does not skip 3 or 5, and 6 is never visited, so the list ends as 1, 3, 5, 6.
            SafeLoopManipulator<int> loop = new SafeLoopManipulator<int>(list);
            List<int> visited = new List<int>();
            loop.LoopItemProcessing += (s, e) =>
            {
                visited.Add(e.Item);
                if (e.Item % 2 == 0) { list.Remove(e.Item); e.CollectionManipulated = true; }
                e.EndLoop = e.Item == 5;
            };
            loop.StartLoop();
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, visited);
            Assert.Equal(new[] { 2, 4 }, loop.ManipulatedItems);
            Assert.Equal(new[] { 1, 3, 5, 6 }, list);
            // Starting a loop with no handler attached is expected to throw.
            Assert.Throws<MelroVanException>(() => new SafeLoopManipulator<int>(list).StartLoop());

            TextWriter old = Console.Out;
            StringWriter sw = new StringWriter();
            // Console.Out is swapped for a StringWriter to capture the output and put back in
            // finally, even if writing throws.
            Console.SetOut(sw);
            try
            {
                // Write "a" then WriteLine "b" gives "ab" and a newline; the using block disposes
                // the output before the captured text is read.
                using (IOutput output = OutputFactory.CreateConsole())
                {
                    output.Write("a");
                    output.WriteLine("b");
                }
            }
            finally
            {
                Console.SetOut(old);
            }
            Assert.Equal("ab" + Environment.NewLine, sw.ToString());
        }
    }
}
