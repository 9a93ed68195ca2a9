/*
 * Builds a rule table from a ROOT object and checks 18-character order codes against its
 * ordering-code constraints. The constructor stores ROOT and immediately builds RuleTable, with
 * one string column per character position C1 to C18 plus Value and NoItems columns. Each
 * SelecticaID adds one row for every combination of its item values. IsThisCorrectRule does not
 * use that table: it reads ROOT.Rules.MaterialCodeRule.OrderingCodeChars and returns false at the
 * first constraint the code fails. Both methods rely on ItemWrapper for the character numbers,
 * values and pairs of each item.
 */
using System;
using System.Collections.Generic;
using System.Data;
using TigerSwLoadUtils.Rules.Classes;
namespace TigerSwLoadUtils.Rules.Helpers
{
    public class Rule
    {
        #region CONSTANTS
        /// <summary>
        /// Sets both the number of C columns in the table and the exact length an order code must
        /// have.
        /// </summary>
        private const Int32 NUMBER_OF_CHARS = 18;
        #endregion CONSTANTS

        public Rule(ROOT ROOT)
        {
            this.ROOT = ROOT;
            // The table is built from ROOT, so ROOT must be assigned first and must already hold
            // its SelecticaIDs.
            BuildDataTable();
        }

        private void BuildDataTable()
        {
            DataTable mdtTempTable = new DataTable();
            for (int i = 0; i < NUMBER_OF_CHARS; i++)
            {
                // Columns are numbered from 1, so a Pairs key n below writes into column "C" + n.
                mdtTempTable.Columns.Add("C" + (i + 1).ToString(), typeof(String));
            }
            mdtTempTable.Columns.Add(ValueColumnName, typeof(String));
            mdtTempTable.Columns.Add(NoItemsColumnName, typeof(Boolean));
            foreach (var sid in ROOT.SelecticaIDs)
            {
                DataRow mdrNew;
                // A SelecticaID without items gives a single row with only Value set and NoItems
                // true; its C columns stay DBNull.
                if (sid.Items == null)
                {
                    mdrNew = mdtTempTable.NewRow();
                    mdrNew[ValueColumnName] = sid.Value;
                    mdrNew[NoItemsColumnName] = true;
                    mdtTempTable.Rows.Add(mdrNew);
                }
                else
                {
                    // Each item contributes an array of alternative value pairs, and the product
                    // picks one pair from every item for each row. For example, two items with 2
                    // and 3 alternatives give 6 rows for this SelecticaID, and an item with no
                    // alternatives gives none.
                    List<CharNumberValuePairs[]> items = new List<CharNumberValuePairs[]>();
                    foreach (var item in sid.Items)
                    {
                        ItemWrapper iw = new ItemWrapper(item);
                        items.Add(iw.Pairs);
                    }
                    List<DataRow> toAdd = new List<DataRow>();
                    var result = GetCartesianProduct(items.ToArray());
                    foreach (object[] o in result)
                    {
                        mdrNew = mdtTempTable.NewRow();
                        mdrNew[ValueColumnName] = sid.Value;
                        mdrNew[NoItemsColumnName] = false;
                        foreach (Object onePair in o)
                        {
                            CharNumberValuePairs pair = (CharNumberValuePairs)onePair;
                            foreach (Int32 number in pair.Pairs.Keys)
                            {
                                // If two chosen pairs set the same column, the pair processed
                                // later overwrites the earlier value.
                                mdrNew["C" + number] = pair.Pairs[number];
                            }
                        }
                        toAdd.Add(mdrNew);
                    }
                    foreach (var row in toAdd)
                    {
                        mdtTempTable.Rows.Add(row);
                    }
                }
            }
            RuleTable = mdtTempTable;
        }

        /// <summary>
        /// Returns every combination that takes one element from each inner array, in odometer
        /// order with the first array changing fastest. The result length is the product of the
        /// inner lengths, so an empty inner array yields no combinations.
        /// </summary>
        private Object[][] GetCartesianProduct(Object[][] atomsArray)
        {
            // get number of sets of atoms
            int lengthOfAtoms = atomsArray.Length;
            // total number of combinations for the output
            int numberOfPossibleSets = 1;
            foreach (Object[] atom in atomsArray)
            {
                numberOfPossibleSets *= atom.Length;
            }

            // A temporary output array which holds all the array objects. 
            // Each internal array object is an individual object array
            Object[][] combinatorialArray = new Object[numberOfPossibleSets][];

            // indices represents the index of each individual atoms
            int[] indices = new int[lengthOfAtoms];
            // initialize indices with zeros
            indices.Initialize();

            // count is the number of combinations emitted so far and i is the position currently
            // being advanced; the loop ends by count alone, so the final pass may leave indices
            // unchanged.
            for (int i = 0, count = 0; count < numberOfPossibleSets; count++)
            {
                // temporary array for storing individual set of atoms
                Object[] setOfAtoms = new Object[lengthOfAtoms];
                for (int j = 0; j < lengthOfAtoms; j++)
                {
                    setOfAtoms[j] = atomsArray[j][indices[j]];
                }
                // add it to the target array
                combinatorialArray[count] = setOfAtoms;
                // For lengths 2 and 3 the index pairs run (0,0), (1,0), (0,1), (1,1), (0,2),
                // (1,2).
                if (indices[i] < atomsArray[i].Length - 1)
                {
                    indices[i]++;
                }
                else
                {
                    // Once position i has reached its last element, move up to the first position
                    // that can still advance, like a carry.
                    while (i < lengthOfAtoms && !(indices[i] < atomsArray[i].Length - 1))
                    {
                        i++;
                    }

                    // This fails only after the last combination, when every position is at its
                    // maximum and i has run past the end; otherwise lower positions restart at
                    // zero and scanning starts again from position 0.
                    if (i < indices.Length && indices[i] < atomsArray[i].Length - 1)
                    {
                        for (int aa = 0; aa < i; aa++)
                        {
                            indices[aa] = 0;
                        }

                        indices[i]++;
                        i = 0;
                    }
                }
            }
            return combinatorialArray;
        }

        /// <summary>
        /// Returns true only if orderCode meets every OrderingCodeChars item; char numbers in the
        /// rules are one-based and are shifted to zero-based indexes before use.
        /// </summary>
        public Boolean IsThisCorrectRule(String orderCode)
        {
            if (orderCode.Length != NUMBER_OF_CHARS) return false;

            foreach (var oci in ROOT.Rules.MaterialCodeRule.OrderingCodeChars.Items)
            {
                ItemWrapper iw = new ItemWrapper(oci);
                // An item that spans several positions is matched as whole strings: the code must
                // equal one of the values at all of those positions. For example, char numbers 3
                // and 4 with values "AB" and "CD" accept a code whose 3rd and 4th characters are A
                // then B, or C then D.
                if (iw.CharNumbers.Length > 1)
                {
                    List<OnePossibility> onePossibilites = new List<OnePossibility>();
                    foreach (String value in iw.Values)
                    {
                        if (iw.CharNumbers.Length == value.Length)
                        {
                            OnePossibility onePossibility = new OnePossibility();
                            for (Int32 i = 0; i < iw.CharNumbers.Length; i++)
                            {
                                Int32 index = iw.CharNumbers[i] - 1;
                                onePossibility.Wrappers.Add(new IndexCharacterWrapper(index, value[i]));
                            }
                            onePossibilites.Add(onePossibility);
                        }
                        else
                        {
                            // A value whose length differs from the number of positions is treated
                            // as bad rule data and throws instead of returning false.
                            throw new Exception("OrderingCodeChars Item (CharNo=" + oci.CharNo + ", Value=" + oci.Value + ") length mismatch!");
                        }
                    }
                    Boolean found = false;
                    foreach (OnePossibility op in onePossibilites)
                    {
                        Boolean ok = true;
                        foreach (IndexCharacterWrapper wrapper in op.Wrappers)
                        {
                            if (orderCode[wrapper.Index].ToString() != wrapper.Character.ToString())
                            {
                                ok = false;
                                break;
                            }
                        }
                        if (ok)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        return false;
                    }
                }
                else
                {
                    Int32 index = iw.CharNumbers[0] - 1;
                    // For a single position, a comma in the raw Value means a list of
                    // alternatives, and any one of them may appear at that position.
                    if (oci.Value.Contains(","))
                    {
                        Boolean found = false;
                        foreach (String value in iw.Values)
                        {
                            // A char number outside 1 to 18 gives an index outside the code, and
                            // the rule fails instead of throwing.
                            if (index >= 0 && index < orderCode.Length)
                            {
                                if (orderCode[index].ToString() == value)
                                {
                                    found = true;
                                    break;
                                }
                            }
                            else return false;
                        }
                        if (!found) return false;
                    }
                    else
                    {
                        if (index >= 0 && index < orderCode.Length)
                        {
                            // The single character is compared with the whole Value, so a Value
                            // longer than one character never matches.
                            if (orderCode[index].ToString() != oci.Value) return false;
                        }
                        else return false;
                    }
                }
            }
            return true;
        }

        #region PROPERTIES
        public ROOT ROOT
        {
            get;
            private set;
        }
        public DataTable RuleTable
        {
            get;
            private set;
        }
        /// <summary>
        /// BuildDataTable uses these fixed names, and callers can read RuleTable columns by the
        /// same names.
        /// </summary>
        public String ValueColumnName
        {
            get { return "Value"; }
        }
        public String NoItemsColumnName
        {
            get { return "NoItems"; }
        }
        #endregion PROPERTIES
    }
}
