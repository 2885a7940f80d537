/*
 * Defines a journals page that loads its journal list from an XML resource embedded in a library
 * assembly. It loads and saves that list in a key-value store under a fixed key, and reads the
 * journals from the device during a read exchange. The constructor fills Data by calling
 * CreateJournals, so the fields that method uses must be set first.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Utility.EventsReading;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System.Collections.ObjectModel;
using System.Reflection;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages {

    public abstract class JournalsPageBase : Page {
        private readonly Runtime _runtime;
        private readonly string _configName;
        private readonly Assembly _libAssembly;
        private readonly StringLocalizerComposite _localizer;
        private readonly DeviceVersion _version;

        /// <summary>
        /// This fixed key is used by both Load and Save, so saved and restored data always meet
        /// under the same entry.
        /// </summary>
        private readonly string _pageStoreKey = "JOURNALS";

        public JournalsPageBase(
                Assembly assembly, 
                StringLocalizerComposite localizer, 
                string configKey,
                DeviceVersion version,
                Runtime runtime) {
            _libAssembly = assembly;
            _localizer = localizer;
            _configName = configKey;
            _runtime = runtime;
            _version = version;


            // CreateJournals reads _libAssembly, _configName and _localizer, so the assignments
            // above must stay before this line.
            Data = new JournalPageData {
                Journals = new ObservableCollection<JournalDescription>(CreateJournals(version))
            };
        }

        public override void Load(IKeyValueStore store) {
            var data = Data as JournalPageData;
            // This throws when Data was replaced with something other than JournalPageData, and
            // when it is null.
            if (data == null) {
                throw new ArgumentNullException(nameof(data));
            }

            Helper.LoadData(_pageStoreKey, data, store);
        }

        public override void Save(IKeyValueStore keyValueStore) {
            var data = Data as JournalPageData;
            if (data == null) {
                throw new ArgumentNullException(nameof(data));
            }

            Helper.SaveData(_pageStoreKey, data, keyValueStore);
        }

        public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken) {
            // Write and other actions are ignored, since journals are only read from the device.
            if (context.DeviceActionType != DeviceActionType.Read) {
                return;
            }

            // Unlike Load and Save, a wrong Data type here ends the exchange quietly instead of
            // throwing.
            if (Data is not JournalPageData data) {
                return;
            }

            var reader = new JournalsReader(data);
            await reader.Read(context, cancellationToken).ConfigureAwait(false);
        }

        protected IEnumerable<JournalDescription> CreateJournals(DeviceVersion deviceVersion) {
            using Stream? res = _libAssembly.GetManifestResourceStream(_configName);
            // A missing resource yields an empty journal list rather than an error.
            if (res == null) {
                return [];
            }

            using var xmlLoader = new XMLPageDataLoader(res, _localizer);
            // ToList reads every entry before the loader and stream are disposed at the end of the
            // method, so nothing is read lazily from a closed stream.
            return xmlLoader.Load(deviceVersion).ToList();
        }
    }
}
