/*
 * Checks CObservableSortedSet holding AudioDevice items, which order by name. Adding keeps the set
 * sorted and raises Reset, and adding the same item again is ignored. Renaming a member re-sorts
 * the set and passes the item's property change on. A removed item's later changes no longer reach
 * the set. Each test records the collection actions and property names that the set raises,
 * through handlers attached in the constructor.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using AudioDeviceManager;
using Common;
using Xunit;

namespace NhSMConfig.Tests
{
    public class CObservableSortedSetTests
    {
        private readonly CObservableSortedSet<AudioDevice> _set = new CObservableSortedSet<AudioDevice>();
        private readonly List<NotifyCollectionChangedAction> _collectionChanges = new List<NotifyCollectionChangedAction>();
        private readonly List<string> _propertyChanges = new List<string>();

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with an empty set and
        /// empty records.
        /// </summary>
        public CObservableSortedSetTests()
        {
            _set.CollectionChanged += (sender, e) => _collectionChanges.Add(e.Action);
            _set.PropertyChanged += (sender, e) => _propertyChanges.Add(e.PropertyName);
        }

        private string[] Names()
        {
            return _set.Select(device => device.Name).ToArray();
        }

        [Fact]
        public void Add_KeepsItemsSorted_IgnoresDuplicateWithoutEvent()
        {
            AudioDevice line = new AudioDevice("Line In");
            _set.Add(new AudioDevice("Microphone"));
            _set.Add(line);
            _set.Add(new AudioDevice("Digital In"));
            _set.Add(line);

            Assert.Equal(new[] { "Digital In", "Line In", "Microphone" }, Names());
            // Three Reset actions for four adds: each add of a new item raises Reset rather than
            // Add, and the second add of line raises nothing.
            Assert.Equal(new[] { NotifyCollectionChangedAction.Reset, NotifyCollectionChangedAction.Reset, NotifyCollectionChangedAction.Reset }, _collectionChanges);
        }

        [Fact]
        public void ItemPropertyChange_ResortsAndReachesSetWithPropertyName()
        {
            AudioDevice device = new AudioDevice("A");
            _set.Add(device);
            _set.Add(new AudioDevice("B"));
            // Drops the events from the setup adds so that only the rename's events are checked.
            _collectionChanges.Clear();

            device.Name = "C";

            // Renaming A to C moves it after B, and the set signals the move as a single Reset.
            Assert.Equal(new[] { "B", "C" }, Names());
            Assert.Equal(new[] { NotifyCollectionChangedAction.Reset }, _collectionChanges);
            Assert.Equal(new[] { "Name" }, _propertyChanges);
        }

        [Fact]
        public void Remove_AbsentReturnsFalseSilently_RemovedItemNoLongerReachesSet()
        {
            AudioDevice device = new AudioDevice("A");
            _set.Add(device);
            _collectionChanges.Clear();

            // B matches no member by name, so nothing is removed and no event is raised.
            Assert.False(_set.Remove(new AudioDevice("B")));
            Assert.Empty(_collectionChanges);

            Assert.True(_set.Remove(device));
            Assert.Equal(new[] { NotifyCollectionChangedAction.Reset }, _collectionChanges);

            device.Name = "C";
            // Still one action after the rename, and no property change, so the set has stopped
            // listening to the removed device.
            Assert.Single(_collectionChanges);
            Assert.Empty(_propertyChanges);
            Assert.Empty(_set);
        }
    }
}
