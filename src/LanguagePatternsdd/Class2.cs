namespace LanguagePatternsdd
{
}
