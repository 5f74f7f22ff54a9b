/*
 * Three tap-driven choice controls. CasioCheckboxContainer holds any views and keeps a checked
 * state whose image follows it. Inside a CasioRadioGroupContainer a tap goes to the group, which
 * checks the tapped item and unchecks every other without calling the items' RadioGroup observers,
 * then raises OnSelected. CasioCheckbox is a simpler standalone image and label pair that toggles
 * on tap.
 */
using System;
using Xamarin.Forms;

namespace CASIO_UI_Kit
{
    /// <summary>
    /// A tappable container that is checked or not. In a CasioRadioGroupContainer a tap selects
    /// it; elsewhere a tap acts by StateMode. A change of IsChecked swaps CheckboxImage between
    /// CheckedSource and UncheckedSource and tells RadioGroup.
    /// </summary>
    public class CasioCheckboxContainer : CasioCompoundControl, IRadioGroupProperty
    {
        private bool mIsChecked;

        public CasioCheckboxContainer()
        {
            ButtonClickDisablePeriod = 0;
        }

        public CasioImage CheckboxImage { get; set; }

        public string CheckedSource { get; set; }

        public string UncheckedSource { get; set; }

        public IRadioGroupObserver RadioGroup { get; set; }

        public CheckBoxMode StateMode { get; set; } = CheckBoxMode.CheckBox;

        public bool IsChecked
        {
            get { return mIsChecked; }
            set
            {
                // Setting the same value does nothing, so RadioGroup hears only real changes.
                if (mIsChecked == value)
                {
                    return;
                }
                mIsChecked = value;
                UpdateImage();
                RadioGroup?.OnChangeButtonState(this);
            }
        }

        public CasioCheckboxContainer AddLayout(View view)
        {
            Children.Add(view);
            return this;
        }

        internal void SetCheckedQuietly(bool value)
        {
            // Changes state and image without notifying RadioGroup; the group container uses it so
            // that clearing the other items does not set off observer calls.
            mIsChecked = value;
            UpdateImage();
        }

        private void UpdateImage()
        {
            if (CheckboxImage != null)
            {
                CheckboxImage.Source = mIsChecked ? CheckedSource : UncheckedSource;
            }
        }

        public override void OnClicked()
        {
            base.OnClicked();
            // The group check comes before StateMode, so in a group container the mode is ignored.
            if (Parent is CasioRadioGroupContainer group)
            {
                group.Select(this);
                return;
            }
            switch (StateMode)
            {
                case CheckBoxMode.Button:
                    // Button mode keeps the state and only reports the tap.
                    RadioGroup?.OnChangeButtonState(this);
                    break;
                case CheckBoxMode.RadioButton:
                    // An already checked radio button would not notify through the setter, so it
                    // notifies here; an unchecked one is notified by the setter. Either way the
                    // observer hears once per tap, and a tap never unchecks it.
                    if (IsChecked)
                    {
                        RadioGroup?.OnChangeButtonState(this);
                    }
                    IsChecked = true;
                    break;
                default:
                    IsChecked = !IsChecked;
                    break;
            }
        }
    }

    /// <summary>
    /// A stack of rows of which one CasioCheckboxContainer is selected. Indexes count every
    /// child, separators included.
    /// </summary>
    public class CasioRadioGroupContainer : StackLayout
    {
        public event EventHandler OnSelected;

        public CasioRadioGroupContainer AddLayout(View view)
        {
            Children.Add(view);
            return this;
        }

        /// <summary>
        /// -1 until the first selection.
        /// </summary>
        public int SelectRadioIndex { get; private set; } = -1;

        /// <summary>
        /// Selects the child at childIndex without raising OnSelected.
        /// </summary>
        public void InitRadioButton(int childIndex)
        {
            SelectIndex(childIndex);
        }

        internal void Select(CasioCheckboxContainer item)
        {
            // The index counts every child: with rows checkbox, separator, checkbox, tapping the
            // second checkbox gives 2.
            SelectIndex(Children.IndexOf(item));
            // Raised after all states are set, so handlers read the new SelectRadioIndex.
            OnSelected?.Invoke(this, EventArgs.Empty);
        }

        private void SelectIndex(int index)
        {
            SelectRadioIndex = index;
            // Every checkbox child is set, so an index that is no checkbox, such as -1 or a
            // separator, leaves none checked.
            for (int i = 0; i < Children.Count; i++)
            {
                if (Children[i] is CasioCheckboxContainer item)
                {
                    item.SetCheckedQuietly(i == index);
                }
            }
        }
    }

    /// <summary>
    /// A check box image with a label beside it; a tap toggles it and raises Tapped.
    /// </summary>
    public class CasioCheckbox : StackLayout
    {
        public event EventHandler Tapped;

        private readonly CasioImage mImage;
        private bool mIsChecked;
        private string mCheckedImageSource;
        private string mUncheckedImageSource;

        public CasioCheckbox()
        {
            Orientation = StackOrientation.Horizontal;
            mImage = new CasioImage { VerticalOptions = LayoutOptions.Start };
            Label = new CasioLabel { VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.FillAndExpand };
            Children.Add(mImage);
            Children.Add(Label);
            var tap = new TapGestureRecognizer();
            tap.Tapped += (sender, e) =>
            {
                // A disabled box ignores taps and raises no Tapped.
                if (IsEnabled)
                {
                    IsChecked = !IsChecked;
                    // Tapped follows the toggle, so handlers see the new IsChecked.
                    Tapped?.Invoke(this, EventArgs.Empty);
                }
            };
            GestureRecognizers.Add(tap);
        }

        public CasioLabel Label { get; set; }

        public bool IsChecked
        {
            get { return mIsChecked; }
            set
            {
                // Unlike the container, this setter has no same-value check and notifies no one;
                // it only redraws.
                mIsChecked = value;
                UpdateImage();
            }
        }

        public string CheckedImageSource
        {
            get { return mCheckedImageSource; }
            set
            {
                // Each source setter redraws at once, so sources and state may be set in any
                // order.
                mCheckedImageSource = value;
                UpdateImage();
            }
        }

        public string UncheckedImageSource
        {
            get { return mUncheckedImageSource; }
            set
            {
                mUncheckedImageSource = value;
                UpdateImage();
            }
        }

        private void UpdateImage()
        {
            mImage.Source = mIsChecked ? mCheckedImageSource : mUncheckedImageSource;
        }
    }
}
