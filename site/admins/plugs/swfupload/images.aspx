<!-- #include file="image.aspx" -->
