/*
 * Exercises the property-container model through xUnit facts on small test types. It covers
 * permanent, read-only, transient, attached and per-instance dynamic properties, metadata defaults
 * and clearing, and validity that spreads from a value up through a collection to its owner. It
 * also covers association properties that keep both sides of one-to-many and many-to-many links in
 * step, copying and comparison through PropertyMapper and ContentEquals, edit transactions,
 * delegation, interface views from GetDuck, and the caching of container types. Each fact builds
 * fresh instances, but some counters on Person are static and so are cleared or read as a
 * baseline.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using WpfRcp.PropertyModel;
using WpfRcp.PropertyModel.Collections;
using Xunit;

namespace WpfRcp.Tests.PropertyModel
{
    public class PropertyContainerTests
    {
        [Fact]
        public void PermanentPropertiesNotifyCoerceAndRunTheirCallback()
        {
            var person = new Person();
            var changed = new List<string>();
            var states = 0;
            person.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            person.ObjectStateChanged += (s, e) => states++;
            // NameChanges is static and shared by all facts, so it is cleared here; otherwise Name
            // writes from other facts would already be in it.
            Person.NameChanges.Clear();

            // Writes go through both indexers, by name and by MetaProperty. The padded string
            // checks coercion, which trims it to the value asserted below.
            person["Name"] = "  Ada ";
            person[Person.AgeProperty] = 36;

            Assert.Equal("Ada", person.Name);
            Assert.Equal(36, person.GetValue("Age"));
            // Each write raises its own property and then Label, because Label is computed from
            // Name and Age. Each write also counts once toward ObjectStateChanged, which gives the
            // 2 below.
            Assert.Equal(new[] { "Name", "Label", "Age", "Label" }, changed);
            Assert.Equal(2, states);
            var change = Assert.Single(Person.NameChanges);
            // The callback's old value is null because Name held nothing before this write.
            Assert.Null(change.OldValue);
            Assert.Equal("Ada", change.NewValue);

            // The trailing spaces coerce to the value already stored, so the callback does not run
            // and the state count stays at 2.
            person.Name = "Ada  ";
            Assert.Single(Person.NameChanges);
            Assert.Equal(2, states);
        }

        [Fact]
        public void DefaultsComeFromMetadataAndClearValueRestoresThem()
        {
            var person = new Person();
            // 18 is the default from the property's metadata; nothing has been written yet.
            Assert.Equal(18, person.Age);
            Assert.True(person.HasDefaultValue("Age"));

            person.Age = 40;
            Assert.False(person.HasDefaultValue(Person.AgeProperty));
            // ClearValue drops the stored 40 so that the metadata default shows again.
            // HasDefaultValue accepts either a name or a MetaProperty.
            person.ClearValue("Age");
            Assert.Equal(18, person.Age);
            Assert.True(person.HasDefaultValue(Person.AgeProperty));
        }

        [Fact]
        public void ReadOnlyPropertyIsWrittenOnlyThroughItsKey()
        {
            var person = new Person();
            person.SetValue(Person.IdPropertyKey, 5);
            Assert.Equal(5, person.Id);

            // Without the key, Id is read-only, so writing through the key's bare MetaProperty
            // throws and Id stays 5. Label also refuses writes by name.
            Assert.Throws<MetaPropertyException>(() => person.SetValue(Person.IdPropertyKey.MetaProperty, 6));
            Assert.Throws<MetaPropertyException>(() => person.SetValue("Label", "x"));
            Assert.Equal(5, person.Id);
        }

        [Fact]
        public void TransientPropertyIsComputedOnceAndRefreshedWhenASourceChanges()
        {
            var person = new Person { Name = "Ada" };
            // LabelComputations is static, so the count is measured against this baseline and not
            // against zero.
            var before = Person.LabelComputations;

            // Two reads compute Label only once, because the value is held until one of its
            // sources changes.
            Assert.Equal("Ada (18)", person.Label);
            Assert.Equal("Ada (18)", person.Label);
            Assert.Equal(before + 1, Person.LabelComputations);

            // Changing Age invalidates Label, so the next read computes it again, giving before +
            // 2.
            person.Age = 36;
            Assert.Equal("Ada (36)", person.Label);
            Assert.Equal(before + 2, Person.LabelComputations);
        }

        [Fact]
        public void AttachedPropertyIsAddedOnWriteAndRemovedOnClear()
        {
            var person = new Person();
            // An attached property that was never written reads as null instead of throwing, and
            // it is not listed among the container's properties.
            Assert.Null(person.GetValue(TagScope.TagProperty));
            Assert.DoesNotContain(TagScope.TagProperty, person.GetProperties());

            person.SetValue(TagScope.TagProperty, "vip");
            Assert.Equal("vip", person.GetValue("Tag"));
            Assert.Contains(TagScope.TagProperty, person.GetProperties());

            // Clearing removes the attached property entirely, so looking it up by name returns
            // null.
            person.ClearValue(TagScope.TagProperty);
            Assert.Null(person.GetProperty("Tag"));
        }

        [Fact]
        public void DynamicPropertiesAreRegisteredPerInstance()
        {
            var person = new Person();
            // RegisterDynamic returns the new MetaProperty for this instance only, so a fresh
            // Person does not have it. Reusing a dynamic name, or taking a name the type already
            // declares, throws.
            var note = person.RegisterDynamic("Note", typeof(string));
            person["Note"] = "hello";

            Assert.Equal("hello", person.GetValue(note));
            Assert.Equal(new[] { note }, person.GetDynamicProperties());
            Assert.Null(new Person().GetProperty("Note"));
            Assert.Throws<MetaPropertyException>(() => person.RegisterDynamic("Note", typeof(string)));
            Assert.Throws<MetaPropertyException>(() => person.RegisterDynamic("Name", typeof(string)));

            person.UnregisterDynamic("Note");
            Assert.Empty(person.GetDynamicProperties());
            Assert.Null(person.GetProperty("Note"));
        }

        [Fact]
        public void LightweightContainerHoldsOnlyStaticProperties()
        {
            // LightPerson holds only the properties its type declares. Dynamic registration,
            // adding a scope and writing an attached property all throw NotSupportedException.
            var light = new LightPerson();
            light["Nick"] = "Al";
            Assert.Equal("Al", light.GetValue(LightPerson.NickProperty));

            Assert.Throws<NotSupportedException>(() => light.RegisterDynamic("Note", typeof(string)));
            Assert.Throws<NotSupportedException>(() => light.AddScope(new TagScope()));
            Assert.Throws<NotSupportedException>(() => light.SetValue(TagScope.TagProperty, "x"));
        }

        [Fact]
        public void ScopeExtendsTheContainerUntilRemoved()
        {
            var person = new Person();
            var scope = new TagScope();
            // Rank is registered after the scope exists. Announce makes it visible on containers
            // that hold the scope, and an int with no write reads as 0.
            var rank = PropertyManager.RegisterAttached("Rank", typeof(int), typeof(TagScope));

            Assert.Same(scope, person.AddScope(scope));
            person["Tag"] = "a";
            scope.Announce(rank);
            Assert.NotNull(person.GetProperty("Rank"));
            Assert.Equal(0, person["Rank"]);
            // A second Rank of type string is registered, and announcing it with the old property
            // as the second argument replaces the old one under the same name.
            var textRank = PropertyManager.RegisterAttached("Rank", typeof(string), typeof(TagScope));
            scope.Announce(textRank, rank);
            Assert.Same(textRank, person.GetProperty("Rank"));

            // Removing the scope takes its attached properties with it, including the Tag value
            // written earlier.
            person.RemoveScope(scope);
            Assert.Null(person.GetProperty("Tag"));
            Assert.Throws<ArgumentNullException>(() => person.AddScope(null));
        }

        [Fact]
        public void ValueValidityReachesTheContainerAndItsCollection()
        {
            var entry = new Entry();
            Assert.True(entry.IsValid);

            // A MetaPropertyInfo with no name, type or owner is invalid, and holding it makes the
            // entry invalid.
            var info = new MetaPropertyInfo();
            entry.SetValue(Entry.InfoProperty, info);
            Assert.False(entry.IsValid);
            Assert.False(entry.HasValidValue("Info"));

            var group = new Group();
            var entries = new ValidatableObservableCollection<Entry>();
            group.SetValue(Group.EntriesProperty, entries);
            Assert.True(group.IsValid);
            // The collection's validity follows its items, and the group's validity follows the
            // collection it holds.
            entries.Add(entry);
            Assert.False(entries.IsValid);
            Assert.False(group.IsValid);

            // Setting the fields alone does not re-evaluate the entry, which stays invalid until
            // Validate runs. After that, validity reaches the entry, then the collection, then the
            // group.
            info.Name = "Size";
            info.PropertyType = typeof(int);
            info.OwnerType = typeof(Entry);
            Assert.False(entry.IsValid);
            entry.Validate();
            Assert.True(entry.HasValidValue(Entry.InfoProperty));
            Assert.True(entry.IsValid);
            Assert.True(entries.IsValid);
            Assert.True(group.IsValid);

            // A new entry holding an empty info makes the group invalid again. Removing that entry
            // at index 1 restores validity.
            entries.Add(new Entry { [Entry.InfoProperty] = new MetaPropertyInfo() });
            Assert.False(group.IsValid);
            entries.RemoveAt(1);
            Assert.True(group.IsValid);
        }

        [Fact]
        public void OneToManyAndManyToOneKeepBothSidesInStep()
        {
            var first = new Folder();
            var second = new Folder();
            var item = new Item();

            // Adding to the folder's list sets the item's Folder, and setting Folder moves the
            // item from the old list to the new one.
            first.Items.Add(item);
            Assert.Same(first, item.Folder);

            item.Folder = second;
            Assert.Empty(first.Items);
            Assert.Equal(new[] { item }, second.Items);

            // Removing the item from the list sets its Folder back to null.
            second.Items.Remove(item);
            Assert.Null(item.Folder);

            item.Folder = first;
            Assert.Equal(new[] { item }, first.Items);

            // An owner without a list loses nothing, and the new owner still lists the item.
            var bare = new Folder();
            bare.SetValue(Folder.ItemsProperty, null);
            item.Folder = bare;
            item.Folder = second;
            Assert.Equal(new[] { item }, second.Items);
        }

        [Fact]
        public void OneToManyMovesItemsWhenTheCollectionIsReplaced()
        {
            var folder = new Folder();
            var kept = new Item();
            folder.Items.Add(kept);
            var moved = new Item();

            // When the collection is replaced, items in the old list lose the folder and items in
            // the new list gain it.
            folder.SetValue(Folder.ItemsProperty, new System.Collections.ObjectModel.ObservableCollection<Item> { moved });

            Assert.Null(kept.Folder);
            Assert.Same(folder, moved.Folder);
        }

        [Fact]
        public void ManyToManyKeepsBothCollectionsInStep()
        {
            var student = new Student();
            var course = new Course();

            // Adding on either side of the many-to-many link adds the reverse entry on the other
            // side.
            student.Courses.Add(course);
            Assert.Equal(new[] { student }, course.Students);

            var other = new Student();
            course.Students.Add(other);
            Assert.Equal(new[] { course }, other.Courses);

            // Removing unlinks both sides and leaves the other student in place.
            course.Students.Remove(student);
            Assert.Empty(student.Courses);
            Assert.Equal(new[] { other }, course.Students);

            // A course without a collection is skipped, and the ones after it are still linked.
            var bare = new Course();
            bare.SetValue(Course.StudentsProperty, null);
            var linked = new Course();
            student.SetValue(Student.CoursesProperty, new ObservableCollection<Course> { bare, linked });
            Assert.Equal(new[] { student }, linked.Students);
            var added = new Course();
            // AddRange adds several courses in one change, including the course that has no
            // collection. The link must still reach the course added after it.
            var batch = new BatchCollection<Course>();
            other.SetValue(Student.CoursesProperty, batch);
            batch.AddRange(bare, added);
            Assert.Equal(new[] { other }, added.Students);
        }

        [Fact]
        public void MapperCopiesAndRestoresValuesAndDynamicProperties()
        {
            var source = new Person { Name = "Ada", Age = 36 };
            source.Id = 3;
            source.RegisterDynamic("Note", typeof(string));
            source["Note"] = "n";
            var target = new Person();
            target.RegisterDynamic("Extra", typeof(int));

            // The copy brings over Name, Age and the dynamic Note, and registers Note on the
            // target. Id stays 0, and the target's own Extra is kept.
            PropertyMapper.CopyProperties(source, target);
            Assert.Equal("Ada", target.Name);
            Assert.Equal("n", target["Note"]);
            Assert.Equal(0, target.Id);
            Assert.NotNull(target.GetProperty("Extra"));
            // With names given, only those properties are compared. Over all properties the two
            // differ, because Id and the dynamic properties differ.
            Assert.True(source.ContentEquals(target, "Name", "Age", "Note"));
            Assert.False(source.ContentEquals(target));

            // After RestoreProperties the target mirrors the source, so Extra is unregistered.
            // Copying into a different container type throws.
            PropertyMapper.RestoreProperties(source, target);
            Assert.Null(target.GetProperty("Extra"));
            Assert.Throws<ArgumentException>(() => PropertyMapper.CopyProperties(source, new Entry()));
        }

        [Fact]
        public void ContentEqualsComparesValuesByName()
        {
            var left = new Person { Name = "Ada" };
            var right = new Person { Name = "Ada" };
            // Two fresh persons with the same Name and the default Age compare equal.
            Assert.True(left.ContentEquals(right));

            right.Age = 19;
            Assert.False(left.ContentEquals(right));
            Assert.True(left.ContentEquals(right, "Name"));
            // A different container type compares unequal even on a shared name, and so does null.
            Assert.False(left.ContentEquals(new Entry(), "Name"));
            Assert.False(left.ContentEquals(null));
        }

        [Fact]
        public void CancelEditRestoresTheValuesOfBeginEdit()
        {
            var person = new Person { Name = "Ada" };
            var note = person.RegisterDynamic("Note", typeof(string));

            // BeginEdit takes a snapshot that includes dynamic registrations. CancelEdit restores
            // Name, returns Age to its default and unregisters Extra.
            person.BeginEdit();
            person.Name = "Grace";
            person.Age = 50;
            person.RegisterDynamic("Extra", typeof(int));
            person.CancelEdit();

            Assert.Equal("Ada", person.Name);
            Assert.Equal(18, person.Age);
            Assert.Equal(new[] { note }, person.GetDynamicProperties());

            // EndEdit keeps the changes made since BeginEdit.
            person.BeginEdit();
            person.Name = "Grace";
            person.EndEdit();
            Assert.Equal("Grace", person.Name);
        }

        [Fact]
        public void CancelEditMovesAnAssociatedItemBack()
        {
            var first = new Folder();
            var second = new Folder();
            var item = new Item { Folder = first };

            // Cancelling also reverses the association: the item goes back into the first folder's
            // list and leaves the second.
            item.BeginEdit();
            item.Folder = second;
            item.CancelEdit();

            Assert.Same(first, item.Folder);
            Assert.Equal(new[] { item }, first.Items);
            Assert.Empty(second.Items);
        }

        [Fact]
        public void DelegateContainerForwardsToItsInnerContainer()
        {
            var contact = new Contact();
            IPropertyContainer container = contact;
            var states = 0;
            // Handlers attached through the interface reach the inner container, so one write
            // raises one state change.
            container.ObjectStateChanged += (s, e) => states++;

            contact.SetValue("Email", "a@b.c");
            Assert.Equal("a@b.c", container[Contact.EmailProperty]);
            Assert.Equal(1, states);
            // PropertyContainerType reports the outer Contact type, not the type of the inner
            // container.
            Assert.Equal(typeof(Contact), contact.PropertyContainerType.SystemType);
            Assert.True(contact.IsValid);

            // Edit calls made through IEditableObject are forwarded, so cancelling restores the
            // earlier email.
            var editable = (IEditableObject)contact;
            editable.BeginEdit();
            contact.SetValue(Contact.EmailProperty, "x@y.z");
            editable.CancelEdit();
            Assert.Equal("a@b.c", contact.GetValue("Email"));
            Assert.Throws<NotSupportedException>(() => contact.RegisterDynamic("Note", typeof(string)));
        }

        [Fact]
        public void DuckExposesTheContainerThroughAnInterface()
        {
            var person = new Person { Name = "Ada" };
            // GetDuck returns an INamed view that reads from and writes to the person. Asking for
            // an interface the container already implements returns the container itself.
            var duck = person.GetDuck<INamed>();

            Assert.Equal("Ada", duck.Name);
            Assert.Equal(18, duck.Age);
            duck.Name = "Grace";
            Assert.Equal("Grace", person.Name);
            Assert.Same(person, person.GetDuck<INotifyPropertyChanged>());
        }

        [Fact]
        public void ContainerTypesAreCachedAndCompared()
        {
            // Container types are cached, so FromType and a round trip through
            // FromString(ToString()) return the same instance.
            var type = new Person().PropertyContainerType;
            Assert.Same(type, PropertyContainerType.FromType(typeof(Person)));
            Assert.Same(type, PropertyContainerType.FromString(type.ToString()));
            Assert.True(type.IsSubtypeOf(PropertyContainerType.FromType(typeof(IPropertyContainer))));
            Assert.False(type.IsSubtypeOf(PropertyContainerType.Void));
            Assert.Empty(type.Interfaces);
            Assert.Equal("IVoid", PropertyContainerType.Void.Name);

            // IsTypeNameValid is true only for names of container types. A non-container type or
            // an unknown name gives false, and FromType on string throws.
            Assert.True(PropertyContainerType.IsTypeNameValid(type.ToString()));
            Assert.False(PropertyContainerType.IsTypeNameValid(typeof(string).AssemblyQualifiedName));
            Assert.False(PropertyContainerType.IsTypeNameValid("No.Such.Type"));
            Assert.Throws<PropertyContainerException>(() => PropertyContainerType.FromType(typeof(string)));
        }

        [Fact]
        public void MisuseIsRefused()
        {
            var person = new Person();
            // Unknown names throw on both read and write. A wrongly typed value or null for the
            // int Age throws ArgumentException, and Age stays at 18.
            Assert.Throws<MetaPropertyException>(() => person.GetValue("Missing"));
            Assert.Throws<MetaPropertyException>(() => person["Missing"] = 1);
            Assert.Throws<ArgumentException>(() => person.SetValue(Person.AgeProperty, "old"));
            Assert.Throws<ArgumentException>(() => person.SetValue(Person.AgeProperty, null));
            Assert.Equal(18, person.Age);
            Assert.Throws<MetaPropertyException>(() => PropertyManager.Register("", typeof(int), typeof(Person)));

            // CancelEdit or EndEdit without an open BeginEdit throws, and so does a nested
            // BeginEdit.
            Assert.Throws<InvalidOperationException>(() => person.CancelEdit());
            Assert.Throws<InvalidOperationException>(() => person.EndEdit());
            person.BeginEdit();
            Assert.Throws<InvalidOperationException>(() => person.BeginEdit());
        }
    }
}
