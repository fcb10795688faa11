/*
 * Holds validation results on two levels: per-property results in a multimap keyed by
 * MetaProperty, and object-level results in a plain list. Callers add results, read them back, and
 * clear either level on its own. A property with no entry and a property whose entry was emptied
 * both count as valid.
 */
using System.Collections.Generic;
using System.Linq;
using WpfRcp.PropertyModel.Collections;

namespace WpfRcp.PropertyModel.Validation
{
    public class ValidationResultCollection
    {
        private readonly IMultiMap<MetaProperty, ValidationResult> m_ValidationMap;
        private readonly IList<ValidationResult> m_ObjectValidationResults;

		public ValidationResultCollection()
		{
			m_ValidationMap = new MultiMap<MetaProperty, ValidationResult>();
			m_ObjectValidationResults = new List<ValidationResult>();			
		}

		public void ClearPropertyValidation(MetaProperty metaProperty)
        {
            // Empties the list in place but keeps the key, which is why the validity check also
            // tests Count.
            if (m_ValidationMap.ContainsKey(metaProperty))
            {
                m_ValidationMap[metaProperty].Clear();
            }
        }

        public void ClearObjectValidation()
        {
            m_ObjectValidationResults.Clear();
        }

        public bool CheckPropertyValidation(MetaProperty metaProperty)
        {
            // True for a property never validated, and for one validated and then cleared.
            return !m_ValidationMap.ContainsKey(metaProperty) || (m_ValidationMap[metaProperty].Count == 0);
        }

        public IEnumerable<ValidationResult> GetValidationResults()
        {
            // Hands out the internal list itself, so later adds and clears show through the
            // returned reference.
            return m_ObjectValidationResults;
        }

        public IEnumerable<ValidationResult> GetValidationResults(MetaProperty metaProperty)
        {
            if (m_ValidationMap.ContainsKey(metaProperty))
            {
                return m_ValidationMap[metaProperty];
            }

            // A missing key yields an empty sequence, not null, so callers can enumerate without
            // checking.
            return Enumerable.Empty<ValidationResult>();
        }

        public void AddValidationResult(ValidationResult validationResult)
        {
            m_ObjectValidationResults.Add(validationResult);
        }

        public void AddValidationResult(MetaProperty metaProperty, ValidationResult validationResult)
        {
            m_ValidationMap.Add(metaProperty, validationResult);
        }
    }
}
