/*
 * A process-wide static registry of dialog descriptors, unique by Symbol. It is exposed through a
 * read-only view that follows the inner collection live. Updated fires after each registration
 * that adds an entry.
 */
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.DataModel.Dialogs;

public static class DialogsRegistry
{
    private static ObservableCollection<IDialog> _dialogDescriptors;
    public static ReadOnlyObservableCollection<IDialog> DialogDescriptors { get; }

    public static event EventHandler Updated;

    static DialogsRegistry()
    {
        _dialogDescriptors = new ObservableCollection<IDialog>();
        DialogDescriptors = new ReadOnlyObservableCollection<IDialog>(_dialogDescriptors);
    }

    public static void RegisterDialog(IDialog descriptor)
    {
        // A duplicate Symbol is ignored without notice, so the first registration wins and no
        // event fires.
        if (_dialogDescriptors.Any(x => x.Symbol == descriptor.Symbol))
        {
            return;
        }
        _dialogDescriptors.Add(descriptor);
        EmitUpdated();
    }

    private static void EmitUpdated()
    {
        // Updated is a static event, so the sender is null.
        Updated?.Invoke(null, EventArgs.Empty);
    }

    public static IDialog GetDescriptorBySymbol(string symbol)
    { 
        // Returns the first match, or null when no descriptor has this symbol.
        return _dialogDescriptors.FirstOrDefault(x => x.Symbol == symbol);
    }
}
