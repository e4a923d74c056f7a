/*
 * Chooses the FileHelper subclass that matches the detected simulator. FSX gets FsxFileHelper, and
 * FSX_SE gets FsxSeFileHelper only when the dual-sim install check passes, otherwise
 * FsxFileHelper. The three P3D versions share P3dFileHelper. Any other simulator type throws
 * InvalidOperationException, and each call returns a new instance.
 */
using System;

namespace STB.SharedComponents
{
    public class FileHelperFactory
    {
        public static FileHelper Vend()
        {
            switch (FlightSimulator.GetSimulator())
            {
                case FlightSimulator.SIMULTATOR_TYPE.FSX:
                    return new FsxFileHelper();
                case FlightSimulator.SIMULTATOR_TYPE.FSX_SE:
                    if (FsxSeFileHelper.IsFsxSeDualSimInstalled())
                        return new FsxSeFileHelper();
                    else
                        return new FsxFileHelper();
                case FlightSimulator.SIMULTATOR_TYPE.P3D_V1:
                case FlightSimulator.SIMULTATOR_TYPE.P3D_V2:
                case FlightSimulator.SIMULTATOR_TYPE.P3D_V3:
                    return new P3dFileHelper();
                default:
                    throw new InvalidOperationException("FileHelper.Vend(): Unexpected simulator type: " + FlightSimulator.GetSimulator());
            }
        }
    }
}
