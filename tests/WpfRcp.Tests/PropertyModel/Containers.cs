/*
 * Declares the property containers the property model tests use, each registering its meta
 * properties in static fields as callers of the library do. Between them they cover change and
 * value callbacks, defaults, a read-only key, a computed property tied to others, two-sided
 * associations, a collection that revalidates, a container that stores its values in a lightweight
 * container, and a scope that adds attached properties. The static fields here are shared by every
 * test in the process, so a test reading the recorded changes or the computation count must allow
 * for earlier runs.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using WpfRcp.PropertyModel;
using WpfRcp.PropertyModel.Collections;
using WpfRcp.PropertyModel.Scope;

namespace WpfRcp.Tests.PropertyModel
{
    // Containers declared as a caller of the library declares them.

    public interface INamed
    {
        string Name { get; set; }
        int Age { get; }
    }

    public class Person : PropertyContainer
    {
        /// <summary>
        /// Every Name change on any Person is appended here; the list is static and nothing here
        /// clears it.
        /// </summary>
        public static readonly List<PropertyChangedEventArgs> NameChanges = new List<PropertyChangedEventArgs>();
        /// <summary>
        /// Counts how often Label's value is computed, so tests can tell when it is recomputed.
        /// </summary>
        public static int LabelComputations;

        public static readonly MetaProperty NameProperty = PropertyManager.Register<Person>(p => p.Name,
            new PropertyMetadata((c, e) => NameChanges.Add(e), (c, v) => v == null ? null : ((string)v).Trim()));

        public static readonly MetaProperty AgeProperty = PropertyManager.Register<Person>(p => p.Age,
            new PropertyMetadata { DefaultValue = 18 });

        /// <summary>
        /// The read-only registration returns a key, and only code holding IdPropertyKey can set
        /// Id.
        /// </summary>
        public static readonly MetaPropertyKey IdPropertyKey = PropertyManager.RegisterReadOnly<Person>(p => p.Id);

        public static readonly MetaProperty LabelProperty = PropertyManager.RegisterTransient<Person>(p => p.Label,
            c => { LabelComputations++; return c.GetValue(NameProperty) + " (" + c.GetValue(AgeProperty) + ")"; },
            new PropertyMetadata(), MetaPropertyOptions.None, NameProperty, AgeProperty);

        public string Name
        {
            get { return (string)GetValue(NameProperty); }
            set { SetValue(NameProperty, value); }
        }

        public int Age
        {
            get { return (int)GetValue(AgeProperty); }
            set { SetValue(AgeProperty, value); }
        }

        public int Id
        {
            // Reading goes through the key's meta property, writing through the key itself.
            get { return (int)GetValue(IdPropertyKey.MetaProperty); }
            set { SetValue(IdPropertyKey, value); }
        }

        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
        }
    }

    public class LightPerson : LightweightPropertyContainer
    {
        /// <summary>
        /// Registered by name and types rather than by a property expression.
        /// </summary>
        public static readonly MetaProperty NickProperty = PropertyManager.Register("Nick", typeof(string), typeof(LightPerson));
    }

    /// <summary>Holds a value that is valid only once it has a name and both types.</summary>
    public class Entry : PropertyContainer
    {
        public static readonly MetaProperty InfoProperty = PropertyManager.Register("Info", typeof(MetaPropertyInfo), typeof(Entry));
    }

    public class Group : PropertyContainer
    {
        /// <summary>
        /// The collection property is registered with RevalidatesOnStateChanged.
        /// </summary>
        public static readonly MetaProperty EntriesProperty = PropertyManager.Register("Entries",
            typeof(ValidatableObservableCollection<Entry>), typeof(Group),
            new PropertyMetadata(PropertyOptions.RevalidatesOnStateChanged));
    }

    public class Folder : PropertyContainer
    {
        public static readonly MetaProperty ItemsProperty = PropertyManager.Register("Items", typeof(ObservableCollection<Item>),
            typeof(Folder), new PropertyMetadata(new AssociationSync(SyncType.OneToMany, () => Item.FolderProperty)));

        public Folder()
        {
            // Every new Folder starts with an empty collection, so Items is not null on a new
            // instance.
            SetValue(ItemsProperty, new ObservableCollection<Item>());
        }

        public ObservableCollection<Item> Items
        {
            get { return (ObservableCollection<Item>)GetValue(ItemsProperty); }
        }
    }

    public class Item : PropertyContainer
    {
        public static readonly MetaProperty FolderProperty = PropertyManager.Register("Folder", typeof(Folder),
            typeof(Item), new PropertyMetadata(new AssociationSync(SyncType.ManyToOne, () => Folder.ItemsProperty)));

        public Folder Folder
        {
            get { return (Folder)GetValue(FolderProperty); }
            set { SetValue(FolderProperty, value); }
        }
    }

    public class Student : PropertyContainer
    {
        public static readonly MetaProperty CoursesProperty = PropertyManager.Register("Courses", typeof(ObservableCollection<Course>),
            typeof(Student), new PropertyMetadata(new AssociationSync(SyncType.ManyToMany, () => Course.StudentsProperty)));

        public Student()
        {
            // Starts with an empty collection so Courses is not null on a new Student.
            SetValue(CoursesProperty, new ObservableCollection<Course>());
        }

        public ObservableCollection<Course> Courses
        {
            get { return (ObservableCollection<Course>)GetValue(CoursesProperty); }
        }
    }

    public class Course : PropertyContainer
    {
        public static readonly MetaProperty StudentsProperty = PropertyManager.Register("Students", typeof(ObservableCollection<Student>),
            typeof(Course), new PropertyMetadata(new AssociationSync(SyncType.ManyToMany, () => Student.CoursesProperty)));

        public Course()
        {
            // Starts with an empty collection so Students is not null on a new Course.
            SetValue(StudentsProperty, new ObservableCollection<Student>());
        }

        public ObservableCollection<Student> Students
        {
            get { return (ObservableCollection<Student>)GetValue(StudentsProperty); }
        }
    }

    /// <summary>Raises one Add for several items, as a bulk-loading collection does.</summary>
    public class BatchCollection<T> : ObservableCollection<T>
    {
        public void AddRange(params T[] items)
        {
            // Items is the inner list, so adding to it raises no per-item events.
            foreach (var item in items)
                Items.Add(item);
            // One Add event for all items, starting where the first new one landed: with 2 already
            // present, adding 3 makes Count 5 and the start index 5 - 3 = 2.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, items, Count - items.Length));
        }
    }

    public class Contact : DelegatePropertyContainer
    {
        public static readonly MetaProperty EmailProperty = PropertyManager.Register("Email", typeof(string), typeof(Contact));

        protected override IPropertyContainer CreatePropertyContainer()
        {
            // The container passes itself, so the lightweight container works on its behalf.
            return new LightweightPropertyContainer(this);
        }
    }

    /// <summary>A scope that gives every container a Tag and can gain more properties later.</summary>
    public class TagScope : PropertyScopeBase
    {
        public static readonly MetaProperty TagProperty = PropertyManager.RegisterAttached("Tag", typeof(string), typeof(TagScope));

        public override MetaPropertyCollection GetDynamicProperties(IPropertyContainer container)
        {
            // Every container gets the same single Tag property, whatever its type.
            return new MetaPropertyCollection(new[] { TagProperty });
        }

        public void Announce(MetaProperty added, MetaProperty removed = null)
        {
            // Reports the change under this scope's type; removed stays null when nothing was
            // taken away.
            OnScopeChanged(added, removed, typeof(TagScope));
        }
    }
}
