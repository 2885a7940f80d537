/*
 * A library whose language can be set to a given culture.
 */
using System.Globalization;

namespace Oblatia.AdminTools.DataModel;

public interface IAtLibrary
{
    void LanguageSet(CultureInfo culture);
}
