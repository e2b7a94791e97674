/*
 * Loads league fixtures once, at construction, and exposes them as a bindable collection. The
 * constructor sets an empty collection so bindings have something to show, then starts GetFixtures
 * without awaiting it. When the service call completes, each fixture gets its two image fields
 * from its team flags, and unplayed fixtures get " VS " as their score text. The returned
 * collection is then swapped in whole, which raises PropertyChanged.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using VELVERO.Service;
using System.Net.Http;
using System.Runtime.CompilerServices;
using Acr.UserDialogs;
using VELVERO.Annotations;
using VELVERO.Models;

namespace VELVERO.Features.Apps.PremierLeague.ViewModels;

public class FixturesViewModel : INotifyPropertyChanged
{
    private ObservableCollection<LeagueFixtures> _fixtureses;

    public ObservableCollection<LeagueFixtures> Fixtureses
    {
        get => _fixtureses;
        set
        {
            // Assigning the instance already held raises no notification.
            if (Equals(value, _fixtureses)) return;
            _fixtureses = value;
            OnPropertyChanged();
        }
    }

    private ServiceApi _apiServices = new ServiceApi();

    public FixturesViewModel()
    {
        Fixtureses = new ObservableCollection<LeagueFixtures>();
        GetFixtures();
    }

    private async void GetFixtures()
    {
        var result = await _apiServices.GetLeagueFixturesTask();

        foreach (var model in result)
        {
            model.image1 = model.team1Flag;
            model.image2 = model.team2Flag;

            // When played is 0, the scores text is overwritten with " VS ". All other fixtures
            // keep the scores the service returned.
            if (model.played == 0)
            {
                model.scores = " VS ";
            }

        }
        Fixtureses = result;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    [NotifyPropertyChangedInvocator]
    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        // CallerMemberName fills propertyName, so a call from the Fixtureses setter reports
        // "Fixtureses".
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
