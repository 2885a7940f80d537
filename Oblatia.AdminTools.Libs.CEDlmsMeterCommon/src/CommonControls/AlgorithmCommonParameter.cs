/*
 * Abstract, empty base type whose only constructor is protected, so it can be subclassed but never
 * created directly.
 */
#region Usings

using System.Diagnostics.CodeAnalysis;
using Oblatia.AdminTools.DataModel;

#endregion

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls
{
    public abstract class AlgorithmCommonParameter
    {
        #region Constructors

        protected AlgorithmCommonParameter()
        {
        }

        #endregion
    }
}
