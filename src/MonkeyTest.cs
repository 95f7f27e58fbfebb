/*
 * Holds settings for four kinds of stress runs: a monkey test id and duration, heap block sizes
 * with a file name, file system limits with a cleanup flag, and a CPU percentage. Each class is
 * filled through its setter and read back through getters; the classes share no state, so a getter
 * returns its field's default until its setter runs.
 */
using System;


namespace Target2Stress
{
   // Class for storing monkey test arguments
   public class MonkeyTest
   {
      string sClassId = "";
      long lDuration = 0;

      public void setValues( string sId, long lDur )
      {
         // String.Copy throws on a null id, leaving both fields unchanged.
         sClassId = String.Copy( sId );
         lDuration = lDur;
      }

      public string getClassId()
      {
         return( sClassId );
      }

      public long getDuration()
      {
         return( lDuration );
      }
   }

   public class StressHeap
   {
      private string sFileName = "";
      long lLrgBlkSize = 0,
           lSmlBlkSize = 0,
           lFreeRemaining = 0;

      public void setCustomValues( long lLarge, long lSmall, long lFree )
      {
         lLrgBlkSize = lLarge;
         lSmlBlkSize = lSmall;
         lFreeRemaining = lFree;
      }

      public void setHAFileName( string sFile )
      {
         sFileName = String.Copy( sFile );
      }

      public int getFileNameLength()
      {
         // Returns 0 until a file name is set.
         return( sFileName.Length );
      }

      public string getFileName()
      {
         return( sFileName);
      }

      public long getLrgBlkSize()
      {
         return( lLrgBlkSize );
      }

      public long getSmlBlkSize()
      {
         return( lSmlBlkSize );
      }

      public long getFreeRemaining()
      {
         return( lFreeRemaining );
      }

   }
   public class StressFS
   {
      long lMaxFree = 0,
           lSimFSSize = 0;
      bool bCleanUp;

      public void setValues( long lFree, bool bClean, long lSize )
      {
         lMaxFree = lFree;
         bCleanUp = bClean;
         lSimFSSize = lSize;
      }

      public long getMaxFree()
      {
         return( lMaxFree );
      }

      public int getbCleanUp()
      {
         // Exposes the flag as an integer, e.g. setValues(x, true, y) makes this return 1.
         return( bCleanUp ? 1 : 0 );
      }

      public long getSimFSSize()
      {
         return( lSimFSSize );
      }
   }

   public class StressCPU
   {
      int nStressCPUPercentage = 0;

      public void setStressCPUPercentage( int value )
      {
         // Values outside 0 to 100, such as 150, are ignored and the previous percentage is kept.
         if( value >= 0 && value <= 100 )
            nStressCPUPercentage = value;
      }
      public int getStressCPUPercentage()
      {
         return( nStressCPUPercentage );
      }
   }
}
