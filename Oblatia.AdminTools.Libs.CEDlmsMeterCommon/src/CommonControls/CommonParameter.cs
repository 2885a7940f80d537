/*
 * Abstract base that fills Tags and RelationKey for the parameters built on it. When no tags are
 * passed, the constructor reads a state key from the concrete class's attributes and turns it into
 * one tag via CommonMethods.GetTagObis. Passed tags are copied into a new collection.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using System.Collections.ObjectModel;
using System.Reflection;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls
{

  public abstract class CommonParameter : Parameter
	{

		#region Конструкторы

		public CommonParameter(string relaytionKey = null, Tag[] tags = null)
		{
			if (tags is null)
			{
				// GetType() here returns the most derived class, so the attribute is read from the
				// subclass being constructed; without it Tags starts empty.
				var stateKey = GetStateKey();
				if (stateKey != null) {
					Tags = new ObservableCollection<Tag>() {
						CommonMethods.GetTagObis(stateKey)
					};
				}
				else {
					Tags = new ObservableCollection<Tag>();
				}
			}
			else
			{
				Tags = new ObservableCollection<Tag>(tags);
			}

			if (!string.IsNullOrWhiteSpace(relaytionKey))
			{
				RelationKey = relaytionKey;
			}
		}

    #endregion

    /// <summary>
    /// Получить код состояния из атрибутов типа
    /// </summary>
    /// <returns> Код состояния </returns>
    public string GetStateKey()
    {
      return GetType().GetCustomAttributes<AtMetaAttribute<string>>().FirstOrDefault(x => x.Key == "HES_STATE_KEY")?.Value;
    }

  }
}
