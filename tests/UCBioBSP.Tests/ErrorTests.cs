/*
 * Checks that GetErrorDescription turns each status code into its constant's name with an ERROR_
 * prefix. The smart-card code has no prefix, and an unknown code such as 999 gives ERROR_UNKNOWN.
 */
using Xunit;
using Error = RALTATRA.SDK.UCBioBSP.UCBioAPI.Error;

namespace UCBioBSP.Tests
{
    public class ErrorTests
    {
        [Theory]
        [InlineData(Error.NONE, "ERROR_NONE")]
        [InlineData(Error.INVALID_POINTER, "ERROR_INVALID_POINTER")]
        [InlineData(Error.INIT_LIVEDETECTLEVE, "ERROR_INIT_LIVEDETECTLEVE")]
        [InlineData(Error.WRONG_DEVICE_ID, "ERROR_WRONG_DEVICE_ID")]
        [InlineData(Error.CAPTURE_TIMEOUT, "ERROR_CAPTURE_TIMEOUT")]
        [InlineData(Error.FASTSEARCH_IDENTIFY_STOP, "ERROR_FASTSEARCH_IDENTIFY_STOP")]
        [InlineData(Error.OPTIONAL_EXPIRE_DATE_FAIL, "ERROR_OPTIONAL_EXPIRE_DATE_FAIL")]
        [InlineData(Error.SMARTCARD_FUNCTION_FAILED, "SMARTCARD_FUNCTION_FAILED")]
        [InlineData(999, "ERROR_UNKNOWN")]
        public void DescriptionNamesTheCode(int code, string name)
        {
            // The attributes pass the codes as int, and the cast makes them the uint the lookup
            // takes.
            Assert.Equal(name, Error.GetErrorDescription((uint)code));
        }
    }
}
