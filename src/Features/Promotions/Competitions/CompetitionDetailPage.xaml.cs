/*
 * Displays a promotion: the constructor sets the page title and stores the image URL, which
 * LoadImage then loads into the page's image.
 */
using System;
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls;

using Microsoft.Maui.Layouts;
using Microsoft.Maui.Platform;
using static Microsoft.Maui.ApplicationModel.Permissions;
using PointF = Microsoft.Maui.Graphics.PointF;

namespace VELVERO.Features.Promotions.Competitions
{
    public partial class CompetitionDetailPage : ContentPage
    {
        private string _currentImage;
        private Models.Promotion CurrentPromotionIamge;

        public CompetitionDetailPage(Models.Promotion promo)
        {
            // Must run before LoadImage, because it creates the ImageDetails control that
            // LoadImage uses.
            InitializeComponent();
            Title = promo.title;
            CurrentPromotionIamge = promo;
            _currentImage = promo.imageUrl;
            LoadImage();
        }

        void LoadImage()
        {
            // Caching is off, so each load downloads the image again; a malformed or relative URL
            // makes new Uri throw.
            ImageDetails.Source = new UriImageSource
            {
                Uri = new Uri(string.Format(_currentImage)),
                CachingEnabled = false
            };
        }
    }
}
