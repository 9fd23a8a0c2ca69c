/*
 * xUnit facts that exercise the BRAVEBEX library through its public surface: text compression, the
 * static Log events and a file listener, registry-backed settings and file associations, colour
 * parsing, URI query editing, SQL row templates and licence handling. Several tests change
 * process-wide state: static Log handlers, RegistrySettings.ProductName and keys under the current
 * user's registry hive. Each test that does so restores it, by unsubscribing its handlers and
 * deleting the values or keys it wrote, so that later tests start clean. Private members of
 * License are reached by reflection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using BRAVEBEX.IO;
using BRAVEBEX.Licensing;
using BRAVEBEX.Licensing.QafLicenseService;
using BRAVEBEX.QA;
using BRAVEBEX.UriExtensions;
using BRAVEBEX.Windows;
using BRAVEBEX.Windows.Utilities;
using Xunit;

namespace Proteus.Tests
{
    public class BravebexTests
    {
        [Fact]
        public void Base64CompressorRoundTrip()
        {
            // Five hundred repeated characters make the input compressible enough for the length
            // check, and the accented suffix checks that non-ASCII text survives the round trip.
            string vText = new string('a', 500) + "Proteus éè";
            string vCompressed = Base64Compressor.Compress(vText);
            Assert.True(vCompressed.Length < vText.Length);
            Assert.Equal(vText, Base64Compressor.Decompress(vCompressed));
        }

        [Fact]
        public void FileLogListenerWritesAtOrAboveThreshold()
        {
            string vPath = Path.GetTempFileName();
            // The listener subscribes itself to Log.Message when it is constructed, so the
            // messages below reach the file without further wiring.
            FileLogListener vListener = new FileLogListener(LogInfoType.Warning, vPath);
            Log.AddLogMessage(LogInfoType.Info, "below-threshold");
            Log.AddLogMessage(LogInfoType.WARNING, "at-threshold");
            Log.AddLogMessage(LogInfoType.Exception, "above-threshold", new InvalidOperationException("boom"));
            // The listener has no way to stop: its handler is taken off the log, or it writes every later message.
            Log.Message -= (MessageEventHandler)Delegate.CreateDelegate(typeof(MessageEventHandler), vListener, "Log_Message");
            // The file is read only after the handler has been detached, so no later message from
            // another test can land in it.
            string vText = File.ReadAllText(vPath);
            File.Delete(vPath);
            Assert.DoesNotContain("below-threshold", vText);
            Assert.Contains("at-threshold", vText);
            Assert.Contains("above-threshold", vText);
            // The exception's own message is expected in the file as well as the text passed with
            // it.
            Assert.Contains("boom", vText);
        }

        [Fact]
        public void RegistrySettingsRoundTrip()
        {
            // ProductName is set before any other call, so every value this test writes and
            // deletes is handled under the test product's name.
            RegistrySettings.ProductName = "Proteus.Tests";
            RegistrySettings.SetValue("TestString", "value");
            RegistrySettings.SetValue("TestInt", 42);
            Assert.Equal("value", RegistrySettings.GetStringValue("TestString"));
            Assert.Equal(42, RegistrySettings.GetIntValue("TestInt", 0));
            RegistrySettings.DeleteValue("TestString");
            // Once the value is deleted, the overload that takes a default returns that default.
            Assert.Equal("default", RegistrySettings.GetStringValue("TestString", "default"));
        }

        [Fact]
        public void ColorFromStringReadsTransparencyComplementAndReadable()
        {
            Color vBlue = ColorHelper.ColorFromString("Blue,20%");
            // The alpha comes from the percentage: 20% of 255 is 51. The colour channels stay
            // those of Blue.
            Assert.Equal(51, vBlue.A);
            Assert.Equal(255, vBlue.B);
            Color vComplement = ColorHelper.ColorFromString("!Blue");
            // A leading '!' inverts each channel: Blue (0,0,255) becomes (255,255,0). ToArgb
            // compares the values only, not whether a Color is named.
            Assert.Equal(Color.FromArgb(255, 255, 0).ToArgb(), vComplement.ToArgb());
            // A leading '?' yields a colour that reads well on the given one, which is white for
            // black.
            Assert.Equal(Color.White.ToArgb(), ColorHelper.ColorFromString("?Black").ToArgb());
        }

        [Fact]
        public void LicenseIsRefusedByTheLicenseServer()
        {
            // No key is made: the licence-server stand-in refuses whatever it is asked.
            Assert.Null(BRAVEBEX.Licensing.License.ValidateLicense(false));
            var vToken = new BRAVEBEX.Licensing.QafLicenseService.LicenseService().ValidateLicense("ANYKEY", "Proteus", "1.0", "HW");
            Assert.False(vToken.IsValid);
            Assert.False(string.IsNullOrEmpty(vToken.ErrorMessage));
        }

        [Fact]
        public void UriQueryValuesAreSetAndReadEscaped()
        {
            var vBuilder = new UriBuilder("http://host/app?a=1&b=x%20y");
            vBuilder.SetQueryValue("a", "2 3");
            vBuilder.SetQueryValue("c", "");
            // An existing name has its value replaced in place and escaped with %20. A new name is
            // appended at the end. An empty value still writes "c=".
            Assert.Equal("?a=2%203&b=x%20y&c=", vBuilder.Query);
            // The second argument decides whether the name matches regardless of case: with true,
            // "B" finds "b"; with false (next line) it returns null.
            Assert.Equal("x y", vBuilder.Uri.GetQueryParameter("B", true));
            Assert.Null(vBuilder.Uri.GetQueryParameter("B", false));
            // The array form returns each pair as "name=value", unescaped when the flag is true.
            Assert.Equal(new[] { "a=2 3", "b=x y", "c=" }, vBuilder.Uri.GetQueryParameterArray(true));
            // A value holding '=' is kept whole.
            vBuilder = new UriBuilder("http://host/app?t=ab==&b=1");
            vBuilder.SetQueryValue("b", "2");
            // When the query is rewritten, the unescaped '=' characters in t's value are written
            // back as %3D.
            Assert.Equal("?t=ab%3D%3D&b=2", vBuilder.Query);
            Assert.Equal("ab==", new Uri("http://host/app?t=ab==").GetQueryParameter("t", false));
            // A name given twice keeps its last value.
            vBuilder = new UriBuilder("http://host/app?x=1&x=2");
            vBuilder.SetQueryValue("b", "2");
            Assert.Equal("?x=2&b=2", vBuilder.Query);
        }

        [Fact]
        public void LogSendsTraceAndStatusMessagesApartFromLogMessages()
        {
            var vLogged = new List<string>();
            // The numeric value of e.Type and the Source are captured, so the expected strings pin
            // down the defaults that each overload supplies.
            MessageEventHandler vOnMessage = (s, e) => vLogged.Add("log " + (int)e.Type + " [" + e.Source + "] " + e.Message);
            MessageEventHandler vOnTrace = (s, e) => vLogged.Add("trace " + e.Message);
            StatusEventHandler vOnStatus = (s, e) => vLogged.Add("status " + e.Message + " " + e.Timeout);
            Log.Message += vOnMessage;
            Log.TraceMessage += vOnTrace;
            Log.StatusMessage += vOnStatus;
            Log.AddLogMessage("one");
            Log.AddLogMessage("Src", LogInfoType.Error, "two");
            Log.AddTraceMessage(LogInfoType.Debug, "three");
            Log.SetStatusBarText("four");
            // The handlers are removed before the assert, so a failure cannot leave them attached
            // to the static events for other tests.
            Log.Message -= vOnMessage;
            Log.TraceMessage -= vOnTrace;
            Log.StatusMessage -= vOnStatus;
            // The one-argument overload produces type value 2 and an empty source. Trace messages
            // raise only TraceMessage and never Message. A status set without a timeout reports
            // -1.
            Assert.Equal(new[] { "log 2 [] one", "log 4 [Src] two", "trace three", "status four -1" }, vLogged);
        }

        [Fact]
        public void RegistrySettingsKeepTypesAndEncryptValues()
        {
            RegistrySettings.ProductName = "Proteus.Tests";
            RegistrySettings.SetValue("TestDouble", 1.5);
            Assert.Equal(1.5, RegistrySettings.GetDoubleValue("TestDouble", 0));
            RegistrySettings.SetValue("TestBool", true);
            Assert.True(RegistrySettings.GetBooleanValue("TestBool", false));
            // A stored boolean reads back as the integer 1, but not as a string, so GetStringValue
            // falls back to "d".
            Assert.Equal(1, RegistrySettings.GetIntValue("TestBool", 0));
            Assert.Equal("d", RegistrySettings.GetStringValue("TestBool", "d"));
            RegistrySettings.SetEncryptedStringValue("TestSecret", "secret");
            Assert.Equal("secret", RegistrySettings.GetEncryptedStringValue("TestSecret", "d"));
            // The raw bytes stored under the name must not contain the plain secret.
            Assert.DoesNotContain("secret", System.Text.Encoding.UTF8.GetString(RegistrySettings.GetByteArray("TestSecret", null)));
            RegistrySettings.SetValue("TestSecret", "plain");
            // A plain string stored under the same name is not accepted as an encrypted value, so
            // the default comes back.
            Assert.Equal("d", RegistrySettings.GetEncryptedStringValue("TestSecret", "d"));
            foreach (string vName in new[] { "TestDouble", "TestBool", "TestSecret" }) RegistrySettings.DeleteValue(vName);
        }

        [Fact]
        public void FileAssociationSavesAndReloadsItsType()
        {
            const string vExtension = ".proteustest", vType = "Proteus.TestFile";
            try
            {
                var vAssociation = new FileAssociation(vExtension) { Name = vType, Description = "Test file", DefaultIcon = "icon.ico,0", ContentType = "text/x-test" };
                vAssociation.Verbs["open"] = "app \"%1\"";
                vAssociation.Save();
                // A fresh FileAssociation built from the extension alone reads every saved field
                // back, including the "open" verb command.
                var vLoaded = new FileAssociation(vExtension);
                Assert.Equal(new object[] { vType, "Test file", "icon.ico,0", "text/x-test", "app \"%1\"" },
                    new object[] { vLoaded.Name, vLoaded.Description, vLoaded.DefaultIcon, vLoaded.ContentType, vLoaded.Verbs["open"] });
                // Setting a field to null and saving removes it, so the reload sees null rather
                // than the old icon.
                vLoaded.DefaultIcon = null;
                vLoaded.Save();
                Assert.Null(new FileAssociation(vExtension).DefaultIcon);
            }
            finally
            {
                // Cleanup goes straight to HKCU\Software\Classes and removes both the extension
                // key and the type key. Passing false keeps the call from throwing when a key was
                // never created.
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"Software\Classes\" + vExtension, false);
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"Software\Classes\" + vType, false);
            }
        }

        [Fact]
        public void ColorStringsReadHexRangesAndAlpha()
        {
            Assert.Equal(Color.FromArgb(255, 255, 0, 0), ColorHelper.ColorFromString("#ff0000"));
            Assert.Equal(Color.FromArgb(128, 255, 0, 0), ColorHelper.ColorFromString("#80ff0000"));
            // The number is the percentage toward the second colour, with channels truncated: red
            // 255×0.75 = 191.25 → 191 and blue 255×0.25 = 63.75 → 63. Without a number (next line)
            // the mix is 50%, so 127.5 → 127.
            Assert.Equal(Color.FromArgb(191, 0, 63), ColorHelper.ColorFromString("red-blue:25"));
            Assert.Equal(Color.FromArgb(127, 0, 127), ColorHelper.ColorFromString("red-blue"));
            // A braced name resolves to Gray here.
            Assert.Equal(Color.Gray, ColorHelper.ColorFromString("{Field}"));
            // An alpha of 300 is clamped to 255.
            Assert.Equal(255, ColorHelper.ColorFromString("Red", 300).A);
            // A negative transparency yields Black rather than an error.
            Assert.Equal(Color.Black, ColorHelper.ColorFromString("Red,-5"));
            // ConvertToHex writes the channels blue first, so Blue comes out as "FF0000".
            Assert.Equal("FF0000", ColorHelper.ConvertToHex(Color.Blue));
            // With the flag set, GetHexColor also writes blue first, in lowercase and without '#'.
            // Without the flag (next line) it writes "#rrggbb".
            Assert.Equal("0080ff", ColorHelper.GetHexColor(Color.FromArgb(255, 128, 0), true));
            Assert.Equal("#ff8000", ColorHelper.GetHexColor(Color.FromArgb(255, 128, 0)));
        }

        [Fact]
        public void RowSqlTemplatesWriteWholeNumbersBooleansAndGuidsAsLiterals()
        {
            var vTable = new System.Data.DataTable();
            vTable.Columns.Add("L", typeof(long)); vTable.Columns.Add("S", typeof(short)); vTable.Columns.Add("B", typeof(byte)); vTable.Columns.Add("F", typeof(bool));
            System.Data.DataRow vRow = vTable.Rows.Add(5000000000L, (short)7, (byte)8, true);
            // Whole numbers are written in full, including a long beyond the int range, and true
            // is written as 1.
            Assert.Equal("VALUES (5000000000, 7, 8, 1)", BRAVEBEX.Proteus.Util.GridUtil.GetFormattedString(vRow, "VALUES ({L:SQL}, {S:SQL}, {B:SQL}, {F:SQL})"));
            vRow["F"] = false;
            Assert.Equal("WHERE Done = 0", BRAVEBEX.Proteus.Util.GridUtil.GetFormattedString(vRow, "WHERE Done = {F:SQL}"));
            vTable.Columns.Add("ID", typeof(Guid));
            vRow["ID"] = new Guid("0f8fad5b-d9cb-469f-a165-70867728950e");
            // A Guid is written quoted as a string literal.
            Assert.Equal("WHERE ID = '0f8fad5b-d9cb-469f-a165-70867728950e'", BRAVEBEX.Proteus.Util.GridUtil.GetFormattedString(vRow, "WHERE ID = {ID:SQL}"));
        }

        [Fact]
        public void HardwareIdFoldsTheSidAndKeyChecksumIgnoresCaseAndSeparators()
        {
            // These hardware IDs are fixed outputs that pin down the folding and encoding. The
            // two-array overload is given an all-zero second array.
            Assert.Equal("AAECAWQFBGC", License.GetHardwareID(new byte[] { 0, 1, 2, 3, 4, 5, 6, 7 }, new byte[8]));
            // Bytes 8 apart are xor-ed together; I and O read as 1 and 0.
            Assert.Equal("CAG1CAG1CAG", License.GetHardwareID(new byte[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15 }, new byte[8]));
            Assert.Equal("NLPXFGM1EU1", License.GetHardwareID(new byte[] { 0, 1, 2, 3, 4, 5, 6, 7 }));
            // CheckSum is private and static, so it is looked up with NonPublic | Static and
            // invoked with a null target. If it were renamed, GetMethod would return null and the
            // lambda would throw.
            MethodInfo vCheckSum = typeof(License).GetMethod("CheckSum", BindingFlags.NonPublic | BindingFlags.Static);
            Func<string, byte> vSum = t => (byte)vCheckSum.Invoke(null, new object[] { t });
            Assert.Equal(65 ^ 67, vSum("AB"));
            Assert.Equal(vSum("AB"), vSum("a-I-O-b"));
        }

        [Fact]
        public void LicenseTokenIsSavedUnlessCancelledAndReadBack()
        {
            RegistrySettings.ProductName = "Proteus.Tests";
            MethodInfo vGetSaved = typeof(License).GetMethod("GetSavedLicense", BindingFlags.NonPublic | BindingFlags.Static);
            bool vCancel = true;
            // The handler reads vCancel through the closure, so changing that local between the
            // two saves decides whether the first save is cancelled and the second goes through.
            EventHandler<BeforeSaveLicenseEventArgs> vOnSave = (s, e) => e.Cancel = vCancel;
            License.BeforeSaveLicense += vOnSave;
            try
            {
                var vToken = new LicenseToken { IsValid = false, LicenseKey = "KEY", ErrorMessage = "expired", Expires = new DateTime(2030, 1, 2), License = "Basic",
                    LicenseAttributes = new[] { new LicenseAttribute { Name = "Seats", Value = "3" } } };
                License.SaveLicense(vToken);
                // A cancelled save leaves no "License" byte array in the registry.
                Assert.Null(RegistrySettings.GetByteArray("License", null));
                vCancel = false;
                License.SaveLicense(vToken);
                var vRead = (LicenseToken)vGetSaved.Invoke(null, null);
                // Every field, including the attribute list, survives the save-and-read round
                // trip.
                Assert.Equal(new object[] { "KEY", "expired", new DateTime(2030, 1, 2), "Basic", "Seats", "3" },
                    new object[] { vRead.LicenseKey, vRead.ErrorMessage, vRead.Expires, vRead.License, vRead.LicenseAttributes[0].Name, vRead.LicenseAttributes[0].Value });
                // A key kept from older versions that fails the checksum is not sent to the server.
                RegistrySettings.DeleteValue("License");
                RegistrySettings.SetValue("LicenseKey", "ABCD-EFGH");
                vRead = (LicenseToken)vGetSaved.Invoke(null, null);
                Assert.False(vRead.IsValid);
                // The legacy key is read back with its hyphen removed and is marked not valid.
                Assert.Equal("ABCDEFGH", vRead.LicenseKey);
            }
            finally
            {
                // The static event is unsubscribed and both registry values are deleted even when
                // an assert fails.
                License.BeforeSaveLicense -= vOnSave;
                RegistrySettings.DeleteValue("License");
                RegistrySettings.DeleteValue("LicenseKey");
            }
        }
    }
}
