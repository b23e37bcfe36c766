// Enrolls the finger on the sensor with a payload, then verifies the finger on the sensor
// against that template.
using System;
using RALTATRA.SDK.UCBioBSP;

// The nested classes and FIR handles depend on this session, so it stays referenced to the end.
UCBioAPI api = new UCBioAPI();

uint ret = api.OpenDevice(UCBioAPI.Type.DEVICE_ID.AUTO);
Console.WriteLine("OpenDevice: " + UCBioAPI.Error.GetErrorDescription(ret));

ret = api.Enroll(out UCBioAPI.Type.HFIR template, new UCBioAPI.Type.FIR_PAYLOAD { Data = "employee 1024" });
Console.WriteLine("Enroll: " + UCBioAPI.Error.GetErrorDescription(ret));

if (ret == UCBioAPI.Error.NONE)
{
    Console.WriteLine("Place the finger to verify on the sensor and press Enter.");
    Console.ReadLine();

    UCBioAPI.Type.FIR_PAYLOAD payload = new UCBioAPI.Type.FIR_PAYLOAD();
    ret = api.Verify(template, out bool matched, payload);
    Console.WriteLine("Verify: " + UCBioAPI.Error.GetErrorDescription(ret));
    Console.WriteLine("Match: " + matched + (matched ? ", payload: " + payload.Data : ""));
}

api.CloseDevice(UCBioAPI.Type.DEVICE_ID.AUTO);
GC.KeepAlive(api);
