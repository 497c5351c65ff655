/*
 * Holds one row of the action table and reports edits to the description, end time and the five
 * note columns through PropertyChanged, so bound views refresh. The end time is the only validated
 * field: its setter ignores values that are not a two-digit hour followed by minutes and seconds
 * from 00 to 59.
 */
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;

public class Action:INotifyPropertyChanged
{
    private string _opis;
    /// <summary>
    /// Id, VA, M1, M2 and Czas_Trwania are plain auto-properties, so changing them raises no
    /// PropertyChanged.
    /// </summary>
    public int Id { get; set; }

    public string Opis
    {
        get { return _opis; }
        set { _opis = value; OnPropertyChanged("Opis"); }
    }

    public bool VA { get; set; }
    public bool M1 { get; set; }
    public bool M2 { get; set; }
    private string _koniec_Akcji;

    public string Koniec_Akcji
    {
        get { return _koniec_Akcji; }
        set
        {
            // Hours take any two digits while minutes and seconds must be 00–59, so "12:34:56" and
            // "99:59:59" are stored, but "12:60:00" or "1:00:00" keep the previous value and raise
            // no notification.
            Regex regex = new Regex("^[0-9]{2}\\:[0-5]{1}[0-9]{1}\\:[0-5]{1}[0-9]{1}$");
            if (regex.IsMatch(value))
            {
                _koniec_Akcji = value; OnPropertyChanged("Koniec_Akcji");
            }

        }
    }

    public string Czas_Trwania { get; set; }

    private string _uwagi1;


    public string Uwagi1
    {
        get { return _uwagi1; }
        set { _uwagi1 = value;OnPropertyChanged("Uwagi1"); }
    }

    private string _uwagi2;

    public string Uwagi2
    {
        get { return _uwagi2; }
        set { _uwagi2 = value;OnPropertyChanged("Uwagi2"); }
    }

    private string _uwagi3;

    public string Uwagi3
    {
        get { return _uwagi3; }
        set { _uwagi3 = value;OnPropertyChanged("Uwagi3"); }
    }

    private string _uwagi4;

    public string Uwagi4
    {
        get { return _uwagi4; }
        set { _uwagi4 = value; OnPropertyChanged("Uwagi4"); }
    }

    private string _uwagi5;

    public string Uwagi5
    {
        get { return _uwagi5; }
        set { _uwagi5 = value;OnPropertyChanged("Uwagi5"); }
    }

    public Action(int id, string description, bool va, bool m1, bool m2, string actionEnd, string actionDuration,
        string column1 = "", string column2 = "", string column3 = "", string column4 = "", string column5 = "")
    {
        Id = id;
        Opis = description;
        VA = va;
        M1 = m1;
        M2 = m2;
        Czas_Trwania = actionDuration;
        // An end time argument that fails the pattern leaves the field null.
        Koniec_Akcji = actionEnd;
        Uwagi1 = column1;
        Uwagi2 = column2;
        Uwagi3 = column3;
        Uwagi4 = column4;
        Uwagi5 = column5;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    public void OnPropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
