/*
 * Declares a Person whose values live in the PropertyContainer store: Name can be read and
 * written, Id is written only through its key, and Label is computed from both. Main subscribes to
 * change notices, sets a name, prints the label, then edits the name inside BeginEdit and
 * CancelEdit and prints the name that is left.
 */
using System;
using WpfRcp.PropertyModel;

namespace PropertyModelExample
{
    /// <summary>
    /// A container with a permanent property, a read-only one and a transient one computed from both.
    /// </summary>
    public class Person : PropertyContainer
    {
        public static readonly MetaProperty NameProperty = PropertyManager.Register<Person>(p => p.Name);

        /// <summary>
        /// Id has no setter; the constructor can write it only because it holds IdPropertyKey.
        /// </summary>
        public static readonly MetaPropertyKey IdPropertyKey = PropertyManager.RegisterReadOnly<Person>(p => p.Id);

        /// <summary>
        /// The lambda reads Id and Name, and the last two arguments name those same properties.
        /// With Id 7 and Name "Ada", it gives "7: Ada".
        /// </summary>
        public static readonly MetaProperty LabelProperty = PropertyManager.RegisterTransient<Person>(p => p.Label,
            c => ((Person)c).Id + ": " + ((Person)c).Name, new PropertyMetadata(), MetaPropertyOptions.None,
            NameProperty, IdPropertyKey.MetaProperty);

        public Person(int id)
        {
            SetValue(IdPropertyKey, id);
        }

        public string Name
        {
            get { return (string)GetValue(NameProperty); }
            set { SetValue(NameProperty, value); }
        }

        public int Id
        {
            get { return (int)GetValue(IdPropertyKey.MetaProperty); }
        }

        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
        }
    }

    public static class Program
    {
        public static void Main()
        {
            var person = new Person(7);
            person.PropertyChanged += (s, e) => Console.WriteLine("changed: " + e.PropertyName);
            person.Name = "Ada";
            Console.WriteLine(person.Label);

            person.BeginEdit();
            person.Name = "Grace";
            person.CancelEdit();
            Console.WriteLine("after cancel: " + person.Name);
        }
    }
}
