/*
 * Builds the page in code: a full-screen AbsoluteLayout stacks an SVG background, then a header
 * over scrolling product sections, then the order popup last so it draws on top, all filled
 * through BindingContext bindings.
 */
using FFImageLoading.Svg.Forms;
using Evlefen.CustomRenderers;
using Evlefen.Helpers;
using Evlefen.ViewModels;
using Evlefen.Views.ViewComponents.RightPopupControl;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Evlefen.Views.PillDetail
{
    public partial class PillDetailPage : BaseContentPage
    {
        private SvgCachedImage BGSVG;
        private StackLayout ParentLayout;
        private Image DisplayImages;
        private Button RemoveBtn;
        private Button AddBtn;

        public PillDetailPage()
        {
            InitializeComponent();
        }

        private static Color GetColor(string key)
        {
            // Throws if the key is missing or its resource is not a Color.
            return (Color)Application.Current.Resources[key];
        }

        private void InitializeComponent()
        {
            var rootLayout = new AbsoluteLayout();

            BGSVG = new SvgCachedImage
            {
                Source = "resource://Evlefen.Images.background-light.svg",
                Aspect = Aspect.AspectFill
            };
            AbsoluteLayout.SetLayoutBounds(BGSVG, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(BGSVG, AbsoluteLayoutFlags.All);
            rootLayout.Children.Add(BGSVG);

            ParentLayout = new StackLayout { Spacing = 0 };
            AbsoluteLayout.SetLayoutBounds(ParentLayout, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(ParentLayout, AbsoluteLayoutFlags.All);
            ParentLayout.Children.Add(new HeaderView());

            var scrollContent = new StackLayout { Spacing = 0 };
            var scrollView = new ScrollView { IsVisible = true };

            // Product row: image, name, price and pack buttons
            var productRow = new StackLayout
            {
                Padding = new Thickness(10),
                Orientation = StackOrientation.Horizontal
            };

            DisplayImages = new Image
            {
                Rotation = 45,
                HeightRequest = 150,
                WidthRequest = 150
            };
            DisplayImages.SetBinding(Image.SourceProperty, "PillImages");
            var imageLayout = new StackLayout();
            imageLayout.Children.Add(DisplayImages);
            productRow.Children.Add(imageLayout);

            var productInfo = new StackLayout
            {
                Padding = new Thickness(5),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            var nameLabel = new Label
            {
                TextColor = GetColor("NavyBlue"),
                FontFamily = "Gotham-Medium",
                FontSize = 22
            };
            nameLabel.SetBinding(Label.TextProperty, "ProductName");
            productInfo.Children.Add(nameLabel);

            var priceLabel = new Label
            {
                TextColor = GetColor("LightBlue"),
                FontFamily = "Gotham-Medium",
                FontSize = 22
            };
            priceLabel.SetBinding(Label.TextProperty, "ProductPrice", stringFormat: "${0}");
            productInfo.Children.Add(priceLabel);

            RemoveBtn = new Button
            {
                Text = "Remove",
                ClassId = "RemoveBtn",
                BorderColor = GetColor("LightBlue"),
                BorderWidth = 2,
                FontFamily = "Gotham-Medium",
                FontSize = 18,
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                TextColor = GetColor("LightBlue"),
                VerticalOptions = LayoutOptions.EndAndExpand,
                Padding = new Thickness(0)
            };
            RemoveBtn.SetBinding(Button.CommandProperty, new Binding("BindingContext.AddOrRemoveSupplementCommand", source: this));
            RemoveBtn.CommandParameter = RemoveBtn;
            RemoveBtn.SetBinding(VisualElement.IsVisibleProperty, "ShowRemoveBtn");
            productInfo.Children.Add(RemoveBtn);

            AddBtn = new Button
            {
                Text = "Add to pack",
                ClassId = "AddBtn",
                BorderColor = GetColor("LightBlue"),
                BorderWidth = 2,
                FontFamily = "Gotham-Medium",
                FontSize = 18,
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                TextColor = GetColor("LightBlue"),
                VerticalOptions = LayoutOptions.EndAndExpand,
                Padding = new Thickness(0)
            };
            AddBtn.SetBinding(Button.CommandProperty, new Binding("BindingContext.AddOrRemoveSupplementCommand", source: this));
            AddBtn.CommandParameter = AddBtn;
            AddBtn.SetBinding(VisualElement.IsVisibleProperty, "ShowAddBtn");
            productInfo.Children.Add(AddBtn);

            productRow.Children.Add(productInfo);
            scrollContent.Children.Add(productRow);

            // "Why you'll love it" section
            var whyLoveFrame = new CustomFrame
            {
                BackgroundColor = GetColor("NavyBlue"),
                HasShadow = false
            };
            whyLoveFrame.SetBinding(VisualElement.IsVisibleProperty, "ShowWhyLoveSection");
            whyLoveFrame.SetValue(CustomFrame.CornerRadiusProperty, new CornerRadius(0, 50, 0, 0));

            var whyLoveLayout = new StackLayout
            {
                Padding = new Thickness(0),
                Spacing = 20
            };
            whyLoveLayout.Children.Add(new Label
            {
                Text = "Why you'll love it",
                TextColor = GetColor("White"),
                FontFamily = "Gotham-Bold",
                FontSize = 22
            });
            var whyLoveText = new Label
            {
                TextColor = GetColor("White"),
                FontFamily = "Gotham-Book",
                FontSize = 18
            };
            whyLoveText.SetBinding(Label.TextProperty, "WhyLoveText");
            whyLoveLayout.Children.Add(whyLoveText);
            whyLoveFrame.Content = whyLoveLayout;
            scrollContent.Children.Add(whyLoveFrame);

            // Details section
            var detailsLayout = new StackLayout { BackgroundColor = Color.White };

            var benefitsHeader = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(20, 10, 20, 0)
            };
            benefitsHeader.Children.Add(new Label
            {
                Text = "Benefits",
                FontFamily = "Gotham-Medium",
                FontSize = 20,
                TextColor = GetColor("TealColor"),
                HorizontalOptions = LayoutOptions.Start
            });
            detailsLayout.Children.Add(benefitsHeader);

            var benefitsLayout = new StackLayout
            {
                Margin = new Thickness(0, 10, 0, 0),
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            benefitsLayout.SetBinding(BindableLayout.ItemsSourceProperty, "PillBenefitsList");
            BindableLayout.SetItemTemplate(benefitsLayout, CreateTextItemTemplate());
            detailsLayout.Children.Add(benefitsLayout);

            detailsLayout.Children.Add(new BoxView
            {
                HeightRequest = 2,
                BackgroundColor = GetColor("TealColor"),
                HorizontalOptions = LayoutOptions.FillAndExpand
            });

            var howItWorksHeader = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(20, 10, 20, 10)
            };
            howItWorksHeader.Children.Add(new Label
            {
                Text = "How it works",
                FontFamily = "Gotham-Medium",
                FontSize = 20,
                TextColor = GetColor("TealColor"),
                HorizontalOptions = LayoutOptions.Start
            });
            detailsLayout.Children.Add(howItWorksHeader);

            var howItWorksText = new CustomHtmlLabel
            {
                TextType = TextType.Html,
                LineHeight = 1.5,
                Margin = new Thickness(20, 5, 20, 10),
                TextColor = GetColor("NavyBlue"),
                FontFamily = "Gotham-Book",
                FontSize = 18
            };
            howItWorksText.SetBinding(Label.TextProperty, "HowItWorksText");
            detailsLayout.Children.Add(howItWorksText);

            detailsLayout.Children.Add(new BoxView
            {
                HeightRequest = 2,
                BackgroundColor = GetColor("TealColor"),
                HorizontalOptions = LayoutOptions.FillAndExpand
            });

            var researchHeader = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(20, 10, 20, 10)
            };
            researchHeader.Children.Add(new Label
            {
                Text = "What the research says",
                FontFamily = "Gotham-Medium",
                FontSize = 20,
                TextColor = GetColor("TealColor"),
                HorizontalOptions = LayoutOptions.Start
            });
            detailsLayout.Children.Add(researchHeader);

            var researchText = new CustomHtmlLabel
            {
                TextType = TextType.Html,
                LineHeight = 1.5,
                Margin = new Thickness(20, 5, 20, 10),
                TextColor = GetColor("NavyBlue"),
                FontFamily = "Gotham-Book",
                FontSize = 18
            };
            researchText.SetBinding(Label.TextProperty, "WhatResearchSaysText");
            detailsLayout.Children.Add(researchText);

            detailsLayout.Children.Add(new BoxView
            {
                HeightRequest = 2,
                BackgroundColor = GetColor("TealColor"),
                HorizontalOptions = LayoutOptions.FillAndExpand
            });

            var graphImage = new SvgCachedImage
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(20, 10, 20, 0)
            };
            graphImage.SetBinding(SvgCachedImage.SourceProperty, "SupplementGraphImg");
            detailsLayout.Children.Add(graphImage);

            var factImage = new SvgCachedImage
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(20, 10, 20, 0)
            };
            factImage.SetBinding(SvgCachedImage.SourceProperty, "SupplementFactImg");
            detailsLayout.Children.Add(factImage);

            detailsLayout.Children.Add(new Label
            {
                Text = "Ingredients",
                Margin = new Thickness(20, 10, 20, 0),
                FontFamily = "Gotham-Medium",
                FontSize = 20,
                TextColor = GetColor("TealColor")
            });

            var ingredientsText = new Label
            {
                LineHeight = 1.5,
                Margin = new Thickness(20, 10, 20, 10),
                TextColor = GetColor("NavyBlue"),
                FontFamily = "Gotham-Book",
                FontSize = 18
            };
            ingredientsText.SetBinding(Label.TextProperty, "IngredientsData");
            detailsLayout.Children.Add(ingredientsText);

            scrollContent.Children.Add(detailsLayout);
            scrollView.Content = scrollContent;
            ParentLayout.Children.Add(scrollView);
            rootLayout.Children.Add(ParentLayout);

            // Order popup
            var rightPopup = new RightPopup();
            rightPopup.SetBinding(VisualElement.IsVisibleProperty, "ShowRightPopup");
            rightPopup.SetBinding(RightPopup.ProductNameProperty, "PopupProductName");
            rightPopup.SetBinding(RightPopup.SubtotalAmountProperty, "SubtotalAmount");
            rightPopup.SetBinding(RightPopup.ClosePopupCommandProperty, "ClosePopup");
            rightPopup.SetBinding(RightPopup.ViewOrderCommandProperty, "ViewOrderClicked");
            rightPopup.SetBinding(RightPopup.AddMoreCommandProperty, "AddMoreClicked");
            AbsoluteLayout.SetLayoutBounds(rightPopup, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(rightPopup, AbsoluteLayoutFlags.All);
            rootLayout.Children.Add(rightPopup);

            Content = rootLayout;
        }
    }
}
