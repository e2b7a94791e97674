/*
 * Holds the data behind a stock screen. The constructor starts two loads that it does not wait
 * for: one fills the price fields from a single stock fetch, and one fills the news list. Each
 * news loader sets IsLoading, awaits a list from the shared ServiceApi and shortens each item's
 * title and summary in place. It then swaps in the whole list as NewsItems and clears IsLoading.
 * Every loader writes to the same NewsItems, so whichever finishes last decides what is shown.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Net.Http;
using System.Numerics;
using VELVERO.Annotations;
using VELVERO.Service;
using VELVERO.Models;
using CommunityToolkit.Maui.Core.Extensions;
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Hosting;

namespace VELVERO.Features.Apps.Investor;

public class StocksViewModel : INotifyPropertyChanged
{
	private bool isLoading;
	private decimal _currentPrice;
	private String _currentPriceDate;
	private decimal _previousPrice;
	private String _previousPriceDate;
	private ObservableCollection<StockNews> _newsItems;
	private string _cPrice;
	private string _pPrice;

	public bool IsLoading
	{
		get { return isLoading; }
		set { isLoading = value; OnPropertyChanged(nameof(IsLoading)); }
	}

	public string CPrice
	{
		get { return _cPrice; }
		// CPrice and PPrice hold display text that CreateStockItem builds from the decimal prices,
		// so set the decimals and these together.
		set { if (value == _cPrice) return; _cPrice = value; OnPropertyChanged(nameof(CPrice)); }
	}
	public string PPrice
	{
		get { return _pPrice; }
		set { if (value == _pPrice) return; _pPrice = value; OnPropertyChanged(nameof(PPrice)); }
	}

	public ObservableCollection<StockNews> NewsItems
	{
		get { return _newsItems; }
		set
		{
			// ObservableCollection compares by reference, so assigning any new collection raises
			// the event, even one with the same items.
			if (Equals(value, _newsItems)) return;
			_newsItems = value;
			OnPropertyChanged(nameof(NewsItems));
		}
	}

	public decimal currentPrice
	{
		get { return _currentPrice; }

		set
		{
			if (value == _currentPrice) return;
			_currentPrice = value;
			OnPropertyChanged(nameof(currentPrice));
		}
	}
	public String currentPriceDate
	{
		get { return _currentPriceDate; }

		set
		{
			if (value == _currentPriceDate) return;
			_currentPriceDate = value;
			OnPropertyChanged(nameof(currentPriceDate));
		}
	}
	public decimal previousPrice
	{
		get { return _previousPrice; }

		set
		{
			if (value == _previousPrice) return;
			_previousPrice = value;
			OnPropertyChanged(nameof(previousPrice));
		}
	}
	public String previousPriceDate
	{
		get { return _previousPriceDate; }

		set
		{
			if (value == _previousPriceDate) return;
			_previousPriceDate = value;
			OnPropertyChanged(nameof(previousPriceDate));
		}
	}

	/// <summary>
	/// A single instance that the price loader and every news loader share.
	/// </summary>
	ServiceApi _apiServices = new ServiceApi();

	/// <summary>
	/// Both calls are async void and not awaited, so the constructor returns before any data
	/// arrives and bound views fill in later through change notifications.
	/// </summary>
	public StocksViewModel()
	{
		NewsItems = new ObservableCollection<StockNews>();
		CreateStockItem();
		CollectStockNews();
	}

	public async void CollectStockNews()
	{
		IsLoading = true;

		ObservableCollection<StockNews> SortedItems = new();

		var newsItems = await _apiServices.GetStockNewsItemsTask();
		// Items are changed in place, so the shortened text ends up in newsItems, which is
		// assigned below. For example, a 40-character title gives a titleTwo of its first 25
		// characters plus "...", while a title of exactly 25 characters stays as it is.
		foreach (var item in (newsItems.ToList()))
		{
			item.titleTwo = item.title.Length <= 25
				? item.title
				: item.title.Substring(0, 25) + "...";

			item.newsSummary = item.newsSummary.Length <= 70
			   ? item.newsSummary
			   : item.newsSummary.Substring(0, 70) + "...";

		}
		SortedItems = newsItems;
		// Replacing the collection instead of adding items raises one NewsItems change, so the
		// binding picks up the whole list at once.
		NewsItems = SortedItems;

		IsLoading = false;
	}

	public async void CollectStockNewsVELVERO()
	{
		IsLoading = true;

		var newsItems = await _apiServices.GetStockNewsItemsTaskCompany();
		foreach (var item in (newsItems.ToList()))
		{
			item.titleTwo = item.title.Length <= 25
				? item.title
				: item.title.Substring(0, 25) + "...";

			item.newsSummary = item.newsSummary.Length <= 70
			   ? item.newsSummary
			   : item.newsSummary.Substring(0, 70) + "...";

			// Tags each item with its source label; CollectStockNews does not set newsType and
			// keeps whatever the service returned.
			item.newsType = "VELVERO";
		}
		NewsItems = newsItems;

		IsLoading = false;
	}
	public async void CollectStockNewsInvestor()
	{
		IsLoading = true;

		var newsItems = await _apiServices.GetStockNewsItemsInvestor();
		foreach (var item in (newsItems.ToList()))
		{
			item.titleTwo = item.title.Length <= 25
				? item.title
				: item.title.Substring(0, 25) + "...";

			item.newsSummary = item.newsSummary.Length <= 70
			   ? item.newsSummary
			   : item.newsSummary.Substring(0, 70) + "...";

			item.newsType = "Investor";
		}
		NewsItems = newsItems;

		IsLoading = false;
	}
	public async void CollectStockNewsFoundation()
	{
		IsLoading = true;

		var newsItems = await _apiServices.GetStockNewsItemsTaskFoundation();
		foreach (var item in (newsItems.ToList()))
		{
			item.titleTwo = item.title.Length <= 25
				? item.title
				: item.title.Substring(0, 25) + "...";

			item.newsSummary = item.newsSummary.Length <= 70
			   ? item.newsSummary
			   : item.newsSummary.Substring(0, 70) + "...";

			item.newsType = "VELVERO Foundation";
		}
		NewsItems = newsItems;

		IsLoading = false;
	}

	/// <summary>
	/// Sets the numbers and dates first, then the text forms. For example, a currentPrice of 12.5
	/// gives a CPrice of "12.5 t", and decimal ToString follows the current culture's decimal
	/// separator.
	/// </summary>
	private async void CreateStockItem()
	{
		Stock StockList = await _apiServices.GetStockTask();
		currentPrice = StockList.currentPrice;
		currentPriceDate = StockList.currentPriceDate;
		previousPrice = StockList.previousPrice;
		previousPriceDate = StockList.previousPriceDate;

		CPrice = (StockList.currentPrice).ToString() + " t";
		PPrice = (StockList.previousPrice).ToString() + " t";
	}

	/// <summary>
	/// Uses the same rule the loaders write inline, for example Truncate("abcdef", 3) gives
	/// "abc...".
	/// </summary>
	public static string Truncate(string value, int maxChars)
	{
		return value.Length > maxChars ? value.Substring(0, maxChars) + "..." : value;
	}

	public event PropertyChangedEventHandler PropertyChanged;

	[NotifyPropertyChangedInvocator]
	protected virtual void OnPropertyChanged(string propertyName)
	{
		// The null-conditional skips the call when no view has subscribed.
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}
}
