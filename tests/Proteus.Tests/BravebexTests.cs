using System;
using System.Drawing;
using System.IO;
using BRAVEBEX.IO;
using BRAVEBEX.QA;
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
            string vText = new string('a', 500) + "Proteus éè";
            string vCompressed = Base64Compressor.Compress(vText);
            Assert.True(vCompressed.Length < vText.Length);
            Assert.Equal(vText, Base64Compressor.Decompress(vCompressed));
        }

        [Fact]
        public void FileLogListenerWritesAtOrAboveThreshold()
        {
            string vPath = Path.GetTempFileName();
            new FileLogListener(LogInfoType.Warning, vPath);
            Log.AddLogMessage(LogInfoType.Info, "below-threshold");
            Log.AddLogMessage(LogInfoType.WARNING, "at-threshold");
            Log.AddLogMessage(LogInfoType.Exception, "above-threshold", new InvalidOperationException("boom"));
            string vText = File.ReadAllText(vPath);
            Assert.DoesNotContain("below-threshold", vText);
            Assert.Contains("at-threshold", vText);
            Assert.Contains("above-threshold", vText);
            Assert.Contains("boom", vText);
        }

        [Fact]
        public void RegistrySettingsRoundTrip()
        {
            RegistrySettings.ProductName = "Proteus.Tests";
            RegistrySettings.SetValue("TestString", "value");
            RegistrySettings.SetValue("TestInt", 42);
            Assert.Equal("value", RegistrySettings.GetStringValue("TestString"));
            Assert.Equal(42, RegistrySettings.GetIntValue("TestInt", 0));
            RegistrySettings.DeleteValue("TestString");
            Assert.Equal("default", RegistrySettings.GetStringValue("TestString", "default"));
        }

        [Fact]
        public void ColorFromStringReadsTransparencyComplementAndReadable()
        {
            Color vBlue = ColorHelper.ColorFromString("Blue,20%");
            Assert.Equal(51, vBlue.A);
            Assert.Equal(255, vBlue.B);
            Color vComplement = ColorHelper.ColorFromString("!Blue");
            Assert.Equal(Color.FromArgb(255, 255, 0).ToArgb(), vComplement.ToArgb());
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
    }
}
