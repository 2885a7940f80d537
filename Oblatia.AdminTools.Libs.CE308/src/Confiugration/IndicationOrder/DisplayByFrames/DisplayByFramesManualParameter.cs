/*
 * Declares ObjectsParameter subclasses whose AtLibraryKey keys insert MANUAL_ after the shared
 * AT_INDICATION_ORDER_BY_FRAMES_ prefix, covering WaiT0 to WaiT4, WaeT0 to WaeT4 and WriT0 to
 * WriT3. Each class passes to the base constructor exactly the string its Auto twin passes. For
 * example, WaiT2ManualParameter and WaiT2AutoParameter both pass
 * AT_INDICATION_ORDER_BY_FRAMES_WaiT2, so only the key tells them apart. Like the Auto classes,
 * they hold no state and have parameterless constructors.
 */
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.IndicationOrder.DisplayByFrames
{
    /// <summary>
    /// The key ending in MANUAL_WaiT0 must stay distinct from the one ending in AUTO_WaiT0.
    /// Changing this base string without changing WaiT0AutoParameter would stop the pair from
    /// sharing one.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WaiT0")]
    public class WaiT0ManualParameter : ObjectsParameter
    {
        public WaiT0ManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_WaiT0")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WaiT1")]
    public class WaiT1ManualParameter : ObjectsParameter
    {
        public WaiT1ManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_WaiT1")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WaiT2")]
    public class WaiT2ManualParameter : ObjectsParameter
    {
        public WaiT2ManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_WaiT2")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WaiT3")]
    public class WaiT3ManualParameter : ObjectsParameter
    {
        public WaiT3ManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_WaiT3")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WaiT4")]
    public class WaiT4ManualParameter : ObjectsParameter
    {
        public WaiT4ManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_WaiT4")
        {
        }
    }

    /// <summary>
    /// The WaeT group uses the same MANUAL_ pattern for suffixes 0 to 4, and each base string
    /// matches its Auto sibling exactly.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WaeT0")]
    public class WaeT0ManualParameter : ObjectsParameter
    {
        public WaeT0ManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_WaeT0")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WaeT1")]
    public class WaeT1ManualParameter : ObjectsParameter
    {
        public WaeT1ManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_WaeT1")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WaeT2")]
    public class WaeT2ManualParameter : ObjectsParameter
    {
        public WaeT2ManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_WaeT2")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WaeT3")]
    public class WaeT3ManualParameter : ObjectsParameter
    {
        public WaeT3ManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_WaeT3")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WaeT4")]
    public class WaeT4ManualParameter : ObjectsParameter
    {
        public WaeT4ManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_WaeT4")
        {
        }
    }

    /// <summary>
    /// The WriT group runs to WriT3 in this file, while the Auto file goes on to WriT4, so
    /// WriT4AutoParameter has no Manual twin.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WriT0")]
    public class WriT0ManualParameter : ObjectsParameter
    {
        public WriT0ManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_WriT0")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WriT1")]
    public class WriT1ManualParameter : ObjectsParameter
    {
        public WriT1ManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_WriT1")
        {
        }
    }

    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WriT2")]
    public class WriT2ManualParameter : ObjectsParameter
    {
        public WriT2ManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_WriT2")
        {
        }
    }

    /// <summary>
    /// This is the last class; its base string, AT_INDICATION_ORDER_BY_FRAMES_WriT3, is the same
    /// one WriT3AutoParameter passes.
    /// </summary>
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WriT3")]
    public class WriT3ManualParameter : ObjectsParameter
    {
        public WriT3ManualParameter() : base("AT_INDICATION_ORDER_BY_FRAMES_WriT3")
        {
        }
    }
}
