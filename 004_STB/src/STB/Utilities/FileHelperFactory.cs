/*
 * Returns the FileHelper subclass that matches the simulator FlightSimulator.GetSimulator reports,
 * with P3DV2 and P3DV3 sharing one helper. Any other simulator value throws
 * InvalidOperationException, naming that value.
 */
using STB.Simulator;

namespace STB.Utilities
{
   public class FileHelperFactory
   {
      public static FileHelper Vend()
      {
         switch(FlightSimulator.GetSimulator())
         {
            case FlightSimulator.SIMULTATOR_TYPE.FSX:
               return new FsxFileHelper();
            case FlightSimulator.SIMULTATOR_TYPE.FSXSE_SXS:
               return new FsxSeSxsFileHelper();
            case FlightSimulator.SIMULTATOR_TYPE.P3DV2:
            case FlightSimulator.SIMULTATOR_TYPE.P3DV3:
               return new P3dFileHelper();               
            default:
               throw new System.InvalidOperationException("FileHelper.Vend(): Unexpected simulator type: " + FlightSimulator.GetSimulator());
         }
      }
   }
}
