/*
 * Holds internal version strings for Fody and Realm, with missing-XML-doc warnings suppressed.
 */
#pragma warning disable 1591

namespace EDIFICE_Fody
{
  class ProcessedByFody
  {
    internal const string FodyVersion = "6.1.0.0";
    internal const string Realm = "4.3.0.0";
  }
}

#pragma warning restore 1591
