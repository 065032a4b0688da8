// Stand-in for the messenger-style Callback<T, U> delegate that the download helpers take.
public delegate void Callback<T, U>(T arg1, U arg2);
