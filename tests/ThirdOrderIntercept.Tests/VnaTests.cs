/*
 * Checks that PopulateInfo splits a comma-separated identification reply into the Vna's model,
 * make-and-model string, serial number, version and family.
 */
using System;
using BrateLor;
using Xunit;

namespace ThirdOrderIntercept.Tests
{
    public class VnaTests
    {
        [Fact]
        public void PopulateInfo_FillsTheIdentityFromTheIdnReply()
        {
            var vna = new Vna();

            // The trailing "\r" must not reach the version string.
            vna.PopulateInfo("CalteRio,S4-8000,00001234,20.1.3\r");

            Assert.Equal("S4-8000", vna.model);
            // The first two fields are joined with a space.
            Assert.Equal("CalteRio S4-8000", vna.modelString);
            Assert.Equal("00001234", vna.serialNumberString);
            Assert.Equal("20.1.3", vna.versionString);
            Assert.Equal(VnaFamilyEnum.S4, vna.family);
        }

        [Fact]
        public void PopulateInfo_RefusesShortRepliesAndKeepsOtherFamiliesOffS4()
        {
            var vna = new Vna();
            vna.PopulateInfo("CalteRio,S4-8000,00001234,20.1.3");

            // A reply with only three fields is expected to throw FormatException.
            Assert.Throws<FormatException>(() => vna.PopulateInfo("CalteRio,S4-8000,00001234"));

            // This follows an S4 reply on the same instance, so a model without the S4 prefix must
            // move the family off S4, not keep it.
            vna.PopulateInfo("CalteRio,X9-100,00001234,20.1.3");
            Assert.NotEqual(VnaFamilyEnum.S4, vna.family);
        }
    }
}
